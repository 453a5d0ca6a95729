// Stand-in for Unity (UnityEngine): the object model, written from what the game's scripts and the start call.
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be copied here; Unity's Instantiate also accepts a component
			// or other object, which this cast rejects with an InvalidCastException.
			GameObject copy = ((GameObject)original).Copy(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy(Object o) {
			if (!o)
				return;
			// The object is marked and removed from the scene at once, whereas Unity delays
			// destruction until the end of the current frame's update loop.
			o.destroyed = true;
			if (o is Component)
				((Component)o).gameObject.components.Remove((Component)o);
			else
				foreach (Transform t in ((GameObject)o).GetComponentsInChildren<Transform>()) {
					t.gameObject.destroyed = true;
					Engine.objects.Remove(t.gameObject);
				}
		}

		public static void DestroyObject(Object o) { Destroy(o); }
	}

	public enum PrimitiveType { Cube }

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T GetComponent<T>() where T : Component {
			return (T)components.Find(c => c is T);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponentInChildren<T>() where T : Component {
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T)
					list.Add((T)c);
			foreach (Transform child in transform.children)
				list.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return list.ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.objects.Find(o => o.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.FindAll(o => o.tag == tag).ToArray();
		}

		public static GameObject CreatePrimitive(PrimitiveType type) {
			GameObject o = new GameObject(type.ToString());
			o.AddComponent<BoxCollider>();
			o.AddComponent<Renderer>();
			return o;
		}

		internal GameObject Copy(Transform parent) {
			GameObject o = new GameObject(parent ? name : name + "(Clone)");
			o.tag = tag;
			o.layer = layer;
			o.transform.parent = parent;
			o.transform.localPosition = transform.localPosition;
			o.transform.localRotation = transform.localRotation;
			foreach (Component c in components)
				if (!(c is Transform))
					o.components.Add(c.Copy(o));
			foreach (Transform child in transform.children)
				child.gameObject.Copy(o.transform);
			return o;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }

		internal Component Copy(GameObject o) {
			// A shallow field copy: references the component holds still point to the original's
			// objects, whereas Unity's Instantiate remaps references inside the copied hierarchy
			// to the copies.
			Component c = (Component)MemberwiseClone();
			c.gameObject = o;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position {
			get { return parentTransform ? parentTransform.position + parentTransform.rotation * localPosition : localPosition; }
			set { localPosition = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position) : value; }
		}

		public Quaternion rotation {
			get { return parentTransform ? parentTransform.rotation * localRotation : localRotation; }
			set { localRotation = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
		}

		// Keeps the world position and rotation, as Unity does.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value)
					value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Transform root { get { return parentTransform ? parentTransform.root : this; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform Find(string path) {
			Transform t = this;
			foreach (string n in path.Split('/')) {
				t = t.children.Find(c => c.gameObject.name == n);
				if (!t)
					return null;
			}
			return t;
		}

		public void LookAt(Vector3 target) {
			if (target != position)
				rotation = Quaternion.LookRotation(target - position);
		}
	}
}
