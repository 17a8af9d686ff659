// A stand-in for the Unity engine, not the engine: its vectors, colours and maths.
using System.Globalization;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b){
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b){
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d){
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString(){
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	/// <summary>
	/// Holds the Euler angles only.
	/// </summary>
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color {
		public float r, g, b, a;

		public static Color black { get { return new Color { a = 1 }; } }
	}

	public struct Rect {
		public Rect(float x, float y, float width, float height){
		}
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(System.Math.PI / 180);

		public static float Clamp(float value, float min, float max){
			return value < min ? min : value > max ? max : value;
		}

		public static float Abs(float f){
			return System.Math.Abs(f);
		}

		public static float Sin(float f){
			return (float)System.Math.Sin(f);
		}

		public static float Cos(float f){
			return (float)System.Math.Cos(f);
		}
	}

	public static class Random {
		/// <summary>
		/// Seeded with 0, so every run draws the same numbers, unlike Unity, which seeds at random
		/// on start.
		/// </summary>
		static readonly System.Random generator = new System.Random(0);

		public static float Range(float min, float max){
			return min + (float)generator.NextDouble() * (max - min);
		}

		/// <summary>
		/// The max is excluded.
		/// </summary>
		public static int Range(int min, int max){
			return generator.Next(min, max);
		}
	}
}
