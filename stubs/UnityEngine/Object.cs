// A stand-in for the Unity engine, not the engine: its objects, components and the messages that the
// engine sends them, with only the members that the game's scripts, the other stand-ins and the
// example call. Engine.Frame plays the player loop.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }

		/// <summary>
		/// Copies a GameObject with its children and components, named "name(Clone)".
		/// </summary>
		public static Object Instantiate(Object original){
			// Only a GameObject can be copied here; Unity's Instantiate also takes a component.
			GameObject copy = ((GameObject)original).Copy(null);
			copy.name = original.name + "(Clone)";
			copy.Wake();
			return copy;
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj){
			Engine.doomed.Add(obj);
		}

		/// <summary>
		/// Only a null reference is false here; in Unity a destroyed object is false too.
		/// </summary>
		public static implicit operator bool(Object o){
			return !ReferenceEquals(o, null);
		}
	}

	public sealed class GameObject : Object {
		public readonly Transform transform = new Transform();
		public int layer;
		public string tag = "Untagged";
		bool active = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name){
			this.name = name;
			transform.gameObject = this;
			components.Add(transform);
			Engine.scene.Add(this);
		}

		public bool activeSelf { get { return active; } }

		internal bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value){
			if(value == active) return;
			bool was = activeInHierarchy;
			active = value;
			if(was != activeInHierarchy) Notify(value);
		}

		void Notify(bool enable){
			foreach(Component c in components.ToArray()){
				Behaviour b = c as Behaviour;
				if(b != null && b.enabled) Engine.Call(b, enable ? "OnEnable" : "OnDisable", null);
			}
			foreach(Transform child in transform.children.ToArray()){
				if(child.gameObject.active) child.gameObject.Notify(enable);
			}
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Engine.Awaken(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() where T : Component {
			T found = GetComponent<T>();
			foreach(Transform child in transform.children){
				if(found == null && child.gameObject.activeInHierarchy) found = child.gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		/// <summary>
		/// Calls the named method, private ones too, on each component; the value goes to a method
		/// that takes a parameter.
		/// </summary>
		public void SendMessage(string methodName, object value = null){
			bool received = false;
			foreach(Component c in components.ToArray()){
				received |= Engine.Call(c, methodName, value);
			}
			if(!received) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject Find(string name){
			return Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		internal GameObject Copy(Transform parent){
			GameObject copy = new GameObject(name) { layer = layer, tag = tag, active = active };
			foreach(Component c in components){
				if(c != transform) copy.components.Add(c.Clone(copy));
			}
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach(Transform child in transform.children){
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}

		internal void Wake(){
			foreach(Component c in components.ToArray()) Engine.Awaken(c);
			foreach(Transform child in transform.children.ToArray()) child.gameObject.Wake();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal Component Clone(GameObject owner){
			// A shallow copy: a list or array field stays shared with the original, whereas Unity
			// copies serialized fields.
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if(value == isEnabled) return;
				isEnabled = value;
				if(gameObject.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine){
			return Engine.StartCoroutine(routine);
		}

		public static void print(object message){
			Debug.Log(message);
		}
	}

	public class Transform : Component {
		Transform parentNode;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// Setting it keeps the world position.
		/// </summary>
		public Transform parent {
			get { return parentNode; }
			set {
				Vector3 world = position;
				if(parentNode != null) parentNode.children.Remove(this);
				parentNode = value;
				if(value != null) value.children.Add(this);
				position = world;
			}
		}

		/// <summary>
		/// The parents' positions added; their rotation and scale are ignored.
		/// </summary>
		public Vector3 position {
			get { return parentNode == null ? localPosition : parentNode.position + localPosition; }
			set { localPosition = parentNode == null ? value : value - parentNode.position; }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation.eulerAngles = value; }
		}

		public int childCount { get { return children.Count; } }

		public int GetChildCount(){
			return children.Count;
		}

		public Transform GetChild(int index){
			return children[index];
		}

		public void LookAt(Transform target){
			Vector3 d = target.position - position;
			double flat = System.Math.Sqrt(d.x * d.x + d.z * d.z);
			localEulerAngles = new Vector3((float)(-System.Math.Atan2(d.y, flat) / Mathf.Deg2Rad), (float)(System.Math.Atan2(d.x, d.z) / Mathf.Deg2Rad), 0);
		}
	}
}
