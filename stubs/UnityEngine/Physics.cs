// A stand-in for the Unity engine, not the engine: cameras, colliders and rays, without a physics
// solver. One screen pixel is one world unit, and a camera looks along +z.
using System.Linq;

namespace UnityEngine {

	public class Camera : Behaviour {
		/// <summary>
		/// The active and enabled camera tagged "MainCamera".
		/// </summary>
		public static Camera main {
			get {
				return Engine.scene.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		public Ray ScreenPointToRay(Vector3 position){
			return new Ray { origin = new Vector3(position.x, position.y, transform.position.z) };
		}
	}

	/// <summary>
	/// Runs along +z from its origin.
	/// </summary>
	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Transform transform;
		public Vector3 point;
	}

	public static class Physics {
		/// <summary>
		/// Every active, enabled collider whose box the ray passes through, nearest first.
		/// </summary>
		public static RaycastHit[] RaycastAll(Ray ray){
			Vector3 o = ray.origin;
			return (from g in Engine.scene where g.activeInHierarchy
				from c in g.components.OfType<Collider>()
				let p = c.transform.position
				where c.enabled && Mathf.Abs(o.x - p.x) <= c.size.x / 2 && Mathf.Abs(o.y - p.y) <= c.size.y / 2 && p.z + c.size.z / 2 >= o.z
				let hit = new RaycastHit { transform = c.transform, point = new Vector3(o.x, o.y, System.Math.Max(o.z, p.z - c.size.z / 2)) }
				orderby hit.point.z
				select hit).ToArray();
		}
	}

	/// <summary>
	/// A box of its size, centred on its transform's position.
	/// </summary>
	public class Collider : Component {
		public bool enabled = true;
		public Vector3 size = Vector3.one;
	}

	public class Collision {
		public readonly Collider other;

		public Collision(Collider other){
			this.other = other;
		}

		public GameObject gameObject { get { return other.gameObject; } }
	}

	public class Rigidbody : Component {
		public float mass = 1;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool freezeRotation;
		public Vector3 velocity;

		public void AddRelativeForce(Vector3 force){
			velocity = velocity + force;
		}
	}
}
