// A stand-in for the Unity engine: objects, components, the transform hierarchy and the scripts' life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		// Clones the object with its children and their components; the clone wakes at once.
		public static GameObject Instantiate(GameObject original) {
			int first = GameObject.scene.Count;
			GameObject clone = original.Clone();
			GameObject.Wake(first);
			return clone;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(GameObject obj) {
			// Removal here never calls OnDestroy on the object's scripts, unlike Unity.
			GameObject.dying.Add(obj);
		}

		// The components of type T on the active objects of the scene.
		public static T[] FindObjectsOfType<T>() where T : Component {
			List<T> found = new List<T>();
			foreach (GameObject obj in GameObject.scene) {
				if (obj.activeInHierarchy) {
					foreach (Component component in obj.components) {
						if (component is T) {
							found.Add((T)component);
						}
					}
				}
			}
			return found.ToArray();
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<GameObject> dying = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool destroyed;
		bool active = true;
		public string tag = "Untagged";
		// A prefab is never updated nor found.
		public bool isPrefab;
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null ? !isPrefab : transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			// Only the flag changes here; Unity also calls OnEnable or OnDisable, and Awake on
			// first activation.
			active = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			foreach (Component component in components) {
				if (component is T) {
					return (T)(object)component;
				}
			}
			return default(T);
		}

		public static GameObject Find(string name) {
			foreach (GameObject obj in scene) {
				if (obj.name == name && obj.activeInHierarchy) {
					return obj;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject obj in scene) {
				if (obj.tag == tag && obj.activeInHierarchy) {
					found.Add(obj);
				}
			}
			return found.ToArray();
		}

		// Calls the method on this object's scripts and on its active children's.
		public void BroadcastMessage(string methodName) {
			foreach (MonoBehaviour script in GetComponents<MonoBehaviour>()) {
				script.Send(methodName);
			}
			foreach (Transform child in transform.children.ToArray()) {
				if (child.gameObject.activeInHierarchy) {
					child.gameObject.BroadcastMessage(methodName);
				}
			}
		}

		internal List<T> GetComponents<T>() {
			List<T> found = new List<T>();
			foreach (Component component in components) {
				if (component is T) {
					found.Add((T)(object)component);
				}
			}
			return found;
		}

		// A copy with the public fields of its components; their other fields start anew.
		internal GameObject Clone() {
			// The clone keeps the original's name, while Unity appends "(Clone)".
			GameObject clone = new GameObject(name);
			clone.tag = tag;
			clone.active = active;
			clone.transform.position = transform.position;
			clone.transform.localScale = transform.localScale;
			foreach (Component component in components) {
				if (component is Transform) {
					continue;
				}
				Component copy = (Component)Activator.CreateInstance(component.GetType());
				// Only public fields are copied, and references are kept as they are; Unity also
				// copies serialized private fields and remaps references to the original's own
				// objects onto the clone's.
				foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
					field.SetValue(copy, field.GetValue(component));
				}
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Clone().transform.parent = clone.transform;
			}
			return clone;
		}

		// Awakes the scripts of the active objects from the given place in the scene on.
		internal static void Wake(int first) {
			for (int i = first; i < scene.Count; i++) {
				if (scene[i].activeInHierarchy) {
					foreach (MonoBehaviour script in scene[i].GetComponents<MonoBehaviour>()) {
						script.Send("Awake");
					}
				}
			}
		}

		internal static void DestroyDying() {
			foreach (GameObject obj in dying) {
				obj.transform.parent = null;
				obj.Remove();
			}
			dying.Clear();
		}

		void Remove() {
			destroyed = true;
			scene.Remove(this);
			foreach (Transform child in transform.children) {
				child.gameObject.Remove();
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInParent<T>() {
			T found = gameObject.activeInHierarchy ? GetComponent<T>() : default(T);
			if (found == null && transform.parent != null) {
				found = transform.parent.GetComponentInParent<T>();
			}
			return found;
		}

		public T GetComponentInChildren<T>() {
			T found = gameObject.activeInHierarchy ? GetComponent<T>() : default(T);
			foreach (Transform child in transform.children) {
				if (found == null) {
					found = child.GetComponentInChildren<T>();
				}
			}
			return found;
		}
	}

	public class Transform : Component, IEnumerable {
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 localPosition;

		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		// The world position: the parent's position plus the local offset.
		public Vector3 position {
			// Parent scale and rotation are ignored here, unlike Unity.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		// A new parent keeps the world position.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				}
				position = world;
			}
		}

		public void Translate(float x, float y, float z) {
			position = position + new Vector3(x, y, z);
		}

		public IEnumerator GetEnumerator() {
			return children.GetEnumerator();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		const BindingFlags anyMethod = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal bool started;
		List<Routine> routines = new List<Routine>();

		class Routine {
			public IEnumerator steps;
			public float due;
		}

		// Runs the coroutine to its first yield now, the rest in the frames to come.
		public void StartCoroutine(string methodName) {
			Step(new Routine { steps = (IEnumerator)GetType().GetMethod(methodName, anyMethod).Invoke(this, null) });
		}

		public void StopAllCoroutines() {
			routines.Clear();
		}

		void Step(Routine routine) {
			if (routine.steps.MoveNext()) {
				WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
				// A coroutine started during Update that yields null is due at the current time,
				// so it resumes in this same frame; Unity resumes it in the next frame.
				routine.due = Time.time + (wait == null ? 0 : wait.seconds);
				if (!routines.Contains(routine)) {
					routines.Add(routine);
				}
			} else {
				routines.Remove(routine);
			}
		}

		internal void RunCoroutines() {
			foreach (Routine routine in routines.ToArray()) {
				if (routines.Contains(routine) && routine.due <= Time.time) {
					Step(routine);
				}
			}
		}

		// Calls the script's method of that name, if it has one.
		internal void Send(string methodName) {
			MethodInfo method = GetType().GetMethod(methodName, anyMethod);
			if (method != null) {
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class HideInInspector : Attribute {
	}
}
