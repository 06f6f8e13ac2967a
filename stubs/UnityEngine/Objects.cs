// Stand-in for the Unity engine: objects, components and transforms. A game object belongs to the
// scene while its root is one of the scene's roots; a prefab is one that is not, and its scripts
// don't run.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class ExecuteInEditMode : Attribute { }

	public class Object {
		public virtual string name { get; set; }

		// Takes effect at the end of the frame; null is ignored.
		public static void Destroy(Object obj) {
			if (obj != null) Scene.destroyed.Add(obj);
		}

		// Copies the hierarchy and its components into the scene; references that pointed inside
		// the original hierarchy point at the copy.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<object, object>();
			GameObject copy = Copy(((GameObject)original).transform, null, map).gameObject;
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (object o in map.Values) {
				if (!(o is Component) || o is Transform) continue;
				for (Type t = o.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object v = f.GetValue(o);
						if (v is Object[] array) {
							var a = (Object[])array.Clone();
							for (int i = 0; i < a.Length; i++)
								if (a[i] != null && map.ContainsKey(a[i])) a[i] = (Object)map[a[i]];
							f.SetValue(o, a);
						} else if (v != null && map.ContainsKey(v)) {
							f.SetValue(o, map[v]);
						}
					}
			}
			Scene.Awake(copy.GetComponentsInChildren<Component>());
			return copy;
		}

		static Transform Copy(Transform original, Transform parent, Dictionary<object, object> map) {
			var go = new GameObject(original.name, parent == null);
			go.tag = original.gameObject.tag;
			map[original.gameObject] = go;
			map[original] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = original.localPosition;
			go.transform.localRotation = original.localRotation;
			foreach (Component c in original.gameObject.components)
				if (c != original) {
					Component clone = (Component)c.MemberwiseClone();
					clone.gameObject = go;
					clone.awoken = clone.started = false;
					go.components.Add(clone);
					map[c] = clone;
				}
			foreach (Transform child in original.children) Copy(child, go.transform, map);
			return go.transform;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		internal bool destroyed;
		public Transform transform { get { return (Transform)components[0]; } }

		public GameObject(string name) : this(name, true) { }

		// A prefab is built with inScene false; so are the objects below it.
		public GameObject(string name, bool inScene) {
			this.name = name;
			var t = new Transform();
			t.gameObject = this;
			components.Add(t);
			if (inScene) Scene.roots.Add(t);
		}

		internal bool inScene {
			get { Transform t = transform; while (t.parent != null) t = t.parent; return Scene.roots.Contains(t) && !destroyed; }
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) if (c is T) return (T)c;
			return null;
		}

		// The object's own components first, then its descendants' in order.
		public T[] GetComponentsInChildren<T>() where T : Component {
			var found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}
		static void Collect<T>(Transform t, List<T> found) where T : Component {
			foreach (Component c in t.gameObject.components) if (c is T) found.Add((T)c);
			foreach (Transform child in t.children) Collect(child, found);
		}

		// Adds the components it requires first; in a running scene Awake follows at once.
		public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }
		Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Exists(c => r.type.IsInstanceOfType(c))) AddComponent(r.type);
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (!Scene.loading && inScene) Scene.Awake(new[] { component });
			return component;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awoken, started;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public bool CompareTag(string tag) { return gameObject.tag == tag; }
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		// Setting the parent keeps the world pose.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				else Scene.roots.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				else if (!gameObject.destroyed) Scene.roots.Add(this);
				position = p;
				rotation = r;
			}
		}
		public Vector3 position {
			get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : parent.rotation.inverse * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * p; }
		public Vector3 InverseTransformPoint(Vector3 p) { return rotation.inverse * (p - position); }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return rotation.inverse * d; }

		public void LookAt(Vector3 point) { rotation = Quaternion.LookRotation(point - position); }
		// Turns about the object's own axes.
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}
}
