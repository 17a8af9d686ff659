// A stand-in for the Unity engine, not the engine: animation, sound, textures, meshes, forms and the
// coroutines' yield instructions. No renderer or audio device is behind them: a sound that plays, and
// an Animator's value, show on standard output.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine {

	public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }

	public class AnimationState {
		public string name;
		public float speed = 1;
		public WrapMode wrapMode;
		internal bool playing;
	}

	/// <summary>
	/// A clip plays until it is stopped.
	/// </summary>
	public class Animation : Behaviour, IEnumerable {
		readonly List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		/// <summary>
		/// For the host.
		/// </summary>
		public void AddClip(string name){
			states.Add(new AnimationState { name = name });
		}

		public void Stop(){
			foreach(AnimationState s in states) s.playing = false;
		}

		public void Stop(string name){
			foreach(AnimationState s in states) s.playing &= s.name != name;
		}

		public void CrossFade(string name){
			// The clip starts at once and every other clip stops, with no fade over time as in
			// Unity.
			foreach(AnimationState s in states) s.playing = s.name == name;
		}

		public bool IsPlaying(string name){
			return states.Exists(s => s.name == name && s.playing);
		}

		public IEnumerator GetEnumerator(){
			return states.GetEnumerator();
		}
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public void SetInteger(string name, int value){
			values[name] = value;
			Debug.Log(gameObject.name + "'s Animator: " + name + " = " + value);
		}

		public int GetInteger(string name){
			int v;
			values.TryGetValue(name, out v);
			return v;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		/// <summary>
		/// Once a play sets it, it never turns false, unlike Unity, where it clears when the clip
		/// ends.
		/// </summary>
		public bool isPlaying;

		public void Play(){
			PlayOneShot(clip, 1);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale){
			isPlaying = true;
			Debug.Log(gameObject.name + " plays " + (clip == null ? "nothing" : clip.name) + " at " + volumeScale.ToString("0.##", CultureInfo.InvariantCulture));
		}
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Object {
		readonly int width, height;
		readonly byte[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap){
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		/// <summary>
		/// No renderer: the pixels stay blank.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY){
		}

		public void Apply(){
		}

		public byte[] EncodeToPNG(){
			MemoryStream png = new MemoryStream();
			new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlue, png);
			return png.ToArray();
		}
	}

	public class WWWForm {
		internal readonly List<string> fields = new List<string>();

		public void AddField(string fieldName, string value){
			fields.Add(fieldName + "=" + value);
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName){
			fields.Add(fieldName + "=" + fileName + " (" + contents.Length + " bytes)");
		}
	}

	public class YieldInstruction {
	}

	public class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;

		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame : YieldInstruction {
	}

	public class Coroutine : YieldInstruction {
		internal IEnumerator routine;
		internal float until;
		internal int frame;
		internal bool endOfFrame;
	}

	public class Mesh {
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];

		public void Clear(){
			vertices = new Vector3[0];
			uv = new Vector2[0];
			colors = new Color[0];
			triangles = new int[0];
		}
	}

	public class MeshFilter : Component {
		public Mesh mesh = new Mesh();
	}

	public class AddComponentMenuAttribute : System.Attribute {
		public AddComponentMenuAttribute(string menuName){
		}
	}
}
