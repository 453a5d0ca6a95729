// Stand-in for Unity (UnityEngine): physics with every collider a world axis-aligned box, written from what the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine {
	public abstract class Collider : Behaviour {
		public bool isTrigger;
		PhysicMaterial physicMaterial;

		public PhysicMaterial material { get { return physicMaterial ?? (physicMaterial = new PhysicMaterial()); } }
		public abstract Bounds bounds { get; }
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);

		/// <summary>
		/// The box has no center offset and ignores the transform's rotation and scale; Unity's
		/// BoxCollider applies all three.
		/// </summary>
		public override Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public class CharacterController : Collider {
		public float radius = 0.5f;
		public float height = 2;
		public bool isGrounded;

		// The box stands on the transform's position, the feet.
		public override Bounds bounds { get { return new Bounds(transform.position + Vector3.up * (height / 2), new Vector3(2 * radius, height, 2 * radius)); } }

		// Moves, then leaves each solid box along the axis of least overlap.
		public void Move(Vector3 motion) {
			// Unlike Unity's Move, no sweep is made, so a large motion can jump past a thin box,
			// and there is no step or slope climbing and no CollisionFlags result.
			transform.position += motion;
			isGrounded = false;
			foreach (Collider c in Physics.Colliders(Engine.objects)) {
				if (c.isTrigger || c.gameObject == gameObject || !bounds.Intersects(c.bounds))
					continue;
				Vector3 o = bounds.Overlap(c.bounds), d = bounds.center - c.bounds.center;
				float m = Mathf.Min(o.y, Mathf.Min(o.x, o.z));
				Vector3 normal = m == o.y ? new Vector3(0, Mathf.Sign(d.y), 0) : m == o.x ? new Vector3(Mathf.Sign(d.x), 0, 0) : new Vector3(0, 0, Mathf.Sign(d.z));
				transform.position += m * normal;
				isGrounded |= normal.y > 0;
				ControllerColliderHit hit = new ControllerColliderHit();
				hit.gameObject = c.gameObject;
				hit.normal = normal;
				hit.point = c.bounds.ClosestPoint(bounds.center);
				Engine.Send(gameObject, "OnControllerColliderHit", hit);
			}
		}
	}

	public class ControllerColliderHit {
		public GameObject gameObject;
		public Vector3 point, normal;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public enum PhysicMaterialCombine { Multiply }

	public class PhysicMaterial : Object {
		public float dynamicFriction, staticFriction;
		public PhysicMaterialCombine frictionCombine;
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public struct LayerMask {
		public int value;
		public static Dictionary<string, int> names = new Dictionary<string, int>();

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { LayerMask mask; mask.value = value; return mask; }

		public static int NameToLayer(string layerName) {
			int layer;
			return names.TryGetValue(layerName, out layer) ? layer : -1;
		}
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static List<Collider> Colliders(List<GameObject> objects) {
			List<Collider> list = new List<Collider>();
			foreach (GameObject o in objects.ToArray())
				foreach (Component c in o.components)
					if (c is Collider collider && collider.enabled && !o.destroyed)
						list.Add(collider);
			return list;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) {
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) {
			return Raycast(origin, direction, out hit, distance, ~(1 << 2));
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) {
			return Raycast(ray.origin, ray.direction, out hit, distance, layerMask);
		}

		// The nearest solid box within the distance and the mask; boxes holding the origin are skipped.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask) {
			hit = new RaycastHit();
			hit.distance = distance;
			direction.Normalize();
			foreach (Collider c in Colliders(Engine.objects)) {
				if (c.isTrigger || (layerMask & 1 << c.gameObject.layer) == 0 || c.bounds.Contains(origin))
					continue;
				float t = c.bounds.IntersectRay(origin, direction);
				if (t >= 0 && t <= hit.distance) {
					hit.distance = t;
					hit.collider = c;
				}
			}
			hit.point = origin + direction * hit.distance;
			return hit.collider;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) {
			return Colliders(Engine.objects).FindAll(c => (c.bounds.ClosestPoint(position) - position).magnitude <= radius).ToArray();
		}

		// One step: rigidbodies fall and move, then triggers touching solid boxes get their messages.
		internal static void Step(List<GameObject> objects) {
			foreach (GameObject o in objects) {
				Rigidbody body = o.GetComponent<Rigidbody>();
				if (body) {
					body.velocity += gravity * Time.deltaTime;
					o.transform.position += body.velocity * Time.deltaTime;
				}
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<Collider> all = Colliders(objects);
			foreach (Collider a in all)
				if (a.isTrigger)
					foreach (Collider b in all)
						if (!b.isTrigger && a.gameObject != b.gameObject && a.bounds.Intersects(b.bounds))
							now.Add((a, b));
			// No OnTriggerExit is sent and a trigger never pairs with another trigger; Unity sends
			// exits, can pair two triggers, and needs a rigidbody on at least one side, which this
			// stub does not.
			foreach ((Collider a, Collider b) in now) {
				if (!touching.Contains((a, b))) {
					Engine.Send(a.gameObject, "OnTriggerEnter", b);
					Engine.Send(b.gameObject, "OnTriggerEnter", a);
				}
				Engine.Send(a.gameObject, "OnTriggerStay", b);
				Engine.Send(b.gameObject, "OnTriggerStay", a);
			}
			touching = now;
		}
	}
}
