// A stand-in for the RAIN AI rig, not the AI engine: it keeps the working memory that the game's
// scripts write, and shows each write on standard output. No behaviour tree runs.
using System.Collections.Generic;
using UnityEngine;

namespace RAIN.Core {

	public class AIRig : MonoBehaviour {
		public AI AI = new AI();
	}

	public class AI {
		public readonly WorkingMemory WorkingMemory = new WorkingMemory();
	}

	public class WorkingMemory {
		readonly Dictionary<string, object> items = new Dictionary<string, object>();

		public void SetItem<T>(string name, T value){
			items[name] = value;
			Debug.Log("AI working memory: " + name + " = " + value);
		}

		/// <summary>
		/// For the host.
		/// </summary>
		public T GetItem<T>(string name){
			object value;
			return items.TryGetValue(name, out value) ? (T)value : default(T);
		}
	}
}
