// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): not the engine, only the members that
// the game's scripts call. The host (example/, the tests) builds a scene of GameObjects and calls
// Engine.Frame for each frame; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;
		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }
		public override string ToString () { return name; }
		// Takes effect at the frame's end.
		public static void Destroy (Object o) { Engine.dead.Add(o); }
		/// <summary>
		/// Only a GameObject original works here; a component fails the cast, where Unity clones
		/// its object. The copy is shallow: fields pointing into the original hierarchy keep
		/// pointing there, where Unity repoints them to the clone.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject clone = Clone((GameObject)original, null);
			clone.name += "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}
		static GameObject Clone (GameObject o, Transform parent) {
			GameObject c = new GameObject(o.name) { tag = o.tag, activeSelf = o.activeSelf };
			c.transform.parent = parent;
			c.transform.localPosition = o.transform.localPosition;
			c.transform.localRotation = o.transform.localRotation;
			c.transform.localScale = o.transform.localScale;
			foreach (Component k in o.components.Where(k => !(k is Transform))) {
				Component n = (Component)k.MemberwiseClone();
				n.gameObject = c;
				if (n is MonoBehaviour m) m.started = false;
				c.components.Add(n);
			}
			foreach (Transform child in o.transform.children) Clone(child.gameObject, c.transform);
			return c;
		}
	}

	public class GameObject : Object {
		// Every object of the loaded level, active or not.
		public static List<GameObject> scene = new List<GameObject>();
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		public GameObject (string name) { this.name = name; transform = AddComponent<Transform>(); scene.Add(this); }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) { activeSelf = value; }
		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T> () where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T> () where T : Component { return components.OfType<T>().ToArray(); }
		/// <summary>
		/// Unlike Unity, whose SendMessage returns nothing, this gives back the last non-null value
		/// a receiver returned.
		/// </summary>
		public object SendMessage (string methodName, object value = null) { return Engine.Send(this, methodName, value, false, true); }
		public void SendMessageUpwards (string methodName, object value = null) { Engine.Send(this, methodName, value, true, true); }
		/// <summary>
		/// Matches the whole name only; Unity also takes a slash-separated path.
		/// </summary>
		public static GameObject Find (string name) { return scene.FirstOrDefault(g => g.activeInHierarchy && g.name == name); }
		public static GameObject FindWithTag (string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		/// <summary>
		/// An undefined tag gives an empty array here, where Unity throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) { return scene.Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInParent<T> () where T : Component {
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.GetComponent<T>();
				if (c != null) return c;
			}
			return null;
		}
		public void SendMessageUpwards (string methodName, object value = null) { gameObject.SendMessageUpwards(methodName, value); }
	}

	public class Transform : Component {
		public Vector3 localPosition, localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Transform parent {
			get { return parentTransform; }
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }
		/// <summary>
		/// Parent scale is left out of position here, unlike Unity, whose world position includes
		/// the parents' scale.
		/// </summary>
		public Vector3 position {
			get { return parent ? parent.position + parent.rotation * localPosition : localPosition; }
			set { localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value; }
		}
		public Quaternion rotation {
			get { return parent ? parent.rotation * localRotation : localRotation; }
			set { localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public void Rotate (float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public Vector3 TransformDirection (Vector3 direction) { return rotation * direction; }
		public void LookAt (Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		// Runs the coroutine up to its first yield now; Engine.Frame resumes it.
		public void StartCoroutine (string methodName) {
			Engine.Step(this, (IEnumerator)Engine.Methods(GetType(), methodName)[0].Invoke(this, null));
		}
		public static void print (object message) { Debug.Log(message); }
	}

	public class Collider : Behaviour { }

	public class BoxCollider : Collider {
		public Vector3 center, size = Vector3.one;
		/// <summary>
		/// These bounds ignore rotation, so a turned box stays axis-aligned, where Unity's box
		/// turns with its object.
		/// </summary>
		internal Vector3 min { get { return transform.position + center - Vector3.Scale(size, transform.localScale) / 2; } }
		internal Vector3 max { get { return transform.position + center + Vector3.Scale(size, transform.localScale) / 2; } }
	}

	public class Collision {
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;
		public float mass = 1;
		// A force or torque over one 0.02 s physics step.
		public void AddForce (float x, float y, float z) { velocity += new Vector3(x, y, z) * (0.02f / mass); }
		public void AddTorque (Vector3 torque) { angularVelocity += torque * (0.02f / mass); }
	}

	public static class Physics {
		public static bool Raycast (Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity); }
		// The nearest box that the ray meets within maxDistance.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			foreach (BoxCollider box in Engine.Boxes()) {
				float near = 0, far = maxDistance;
				Vector3 min = box.min, max = box.max;
				for (int k = 0; k < 3; k++) {
					float a = (min[k] - origin[k]) / d[k], b = (max[k] - origin[k]) / d[k];
					if (float.IsNaN(a) || float.IsNaN(b)) { near = float.NaN; break; }
					near = Math.Max(near, Math.Min(a, b));
					far = Math.Min(far, Math.Max(a, b));
				}
				if (near <= far) {
					hitInfo = new RaycastHit { collider = box, distance = near, point = origin + d * near };
					maxDistance = near;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Camera : Behaviour {
		public static Camera main {
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); }
		}
		// Orthographic: one world unit a pixel from the screen's centre.
		public Ray ScreenPointToRay (Vector3 p) {
			Quaternion r = transform.rotation;
			return new Ray(transform.position + r * new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, 0), r * Vector3.forward);
		}
	}

	public class Animation : Behaviour {
		public string playing;
		public void CrossFade (string animation) { playing = animation; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public void PlayOneShot (AudioClip clip) { Debug.Log(gameObject.name + " plays " + clip.name); }
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static float timeScale = 1, deltaTime;
		// Summed in double, so that many short frames add up to whole seconds.
		internal static double levelTime;
		public static float timeSinceLevelLoad { get { return (float)levelTime; } }
	}

	public enum RuntimePlatform { Android }
	public enum KeyCode { Escape }

	public static class Application {
		public static int loadedLevel;
		public static RuntimePlatform platform;
		// Set by the host: builds a level's objects.
		public static Action<int> build;
		internal static int pending = -1;
		public static void LoadLevel (int index) {
			if (Engine.inFrame) { pending = index; return; }
			Engine.Clear();
			loadedLevel = index;
			Time.levelTime = 0;
			build(index);
		}
	}

	public static class Screen {
		public static int width, height;
	}

	// What the host says happened in this frame.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseDown;
		public static KeyCode? keyUp;
		public static bool GetMouseButtonDown (int button) { return button == 0 && mouseDown; }
		public static bool GetKeyUp (KeyCode key) { return keyUp == key; }
	}

	public static class GUI {
		public static List<string> drawn = new List<string>();
		// GUI y counts from the top of the screen.
		public static bool Button (Rect position, string text) {
			drawn.Add(text + " " + position);
			// Returns true on the frame of the press; Unity's GUI.Button reports a click on
			// release.
			return Input.mouseDown && position.Contains(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		}
	}

	public static class Debug {
		public static void Log (object message) { Console.Error.WriteLine(message); }
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
	}

	// The device: it has no motor here.
	public static class Handheld {
		public static void Vibrate () { Debug.Log("Handheld: vibrate"); }
	}

	public static class Engine {
		internal static bool inFrame;
		internal static List<Object> dead = new List<Object>();
		static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
		static Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		public static void Frame (float seconds) {
			inFrame = true;
			Time.deltaTime = seconds * Time.timeScale;
			Time.levelTime += (double)seconds * Time.timeScale;
			// Only Start, Update and OnGUI are called, each once a frame; Unity also calls Awake,
			// OnEnable and FixedUpdate, and OnGUI several times a frame.
			foreach (MonoBehaviour s in Scripts())
				if (!s.started && Running(s)) {
					s.started = true;
					Call(s, "Start", null);
				}
			Collide();
			foreach (MonoBehaviour s in Scripts()) if (s.started && Running(s)) Call(s, "Update", null);
			GUI.drawn.Clear();
			foreach (MonoBehaviour s in Scripts()) if (s.started && Running(s)) Call(s, "OnGUI", null);
			foreach (var r in routines.ToList()) {
				if (r.at > Time.timeSinceLevelLoad + 1e-4f) continue;
				routines.Remove(r);
				if (r.owner.gameObject && r.owner.gameObject.activeInHierarchy) Step(r.owner, r.routine);
			}
			// Bodies only move by their velocity: no gravity and no collision response, unlike
			// Unity, where useGravity is on by default.
			foreach (Rigidbody b in Live().SelectMany(g => g.GetComponents<Rigidbody>()).Where(b => !b.isKinematic)) {
				b.transform.position += b.velocity * Time.deltaTime;
				Vector3 turn = b.angularVelocity * (Time.deltaTime * 57.29578f);
				b.transform.Rotate(turn.x, turn.y, turn.z);
			}
			Input.mouseDown = false;
			Input.keyUp = null;
			// Only GameObjects are removed; a component given to Destroy is dropped from the list
			// with no effect, where Unity removes it.
			foreach (GameObject g in dead.OfType<GameObject>()) Kill(g);
			dead.Clear();
			inFrame = false;
			if (Application.pending >= 0) {
				int level = Application.pending;
				Application.pending = -1;
				Application.LoadLevel(level);
			}
		}

		static void Kill (GameObject g) {
			foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
			g.destroyed = true;
			g.transform.parent = null;
			GameObject.scene.Remove(g);
		}

		internal static void Clear () {
			foreach (GameObject g in GameObject.scene) g.destroyed = true;
			GameObject.scene.Clear();
			routines.Clear();
			touching.Clear();
			dead.Clear();
		}

		static bool Running (MonoBehaviour s) { return s.enabled && s.gameObject && s.gameObject.activeInHierarchy; }
		static List<GameObject> Live () { return GameObject.scene.Where(g => g.activeInHierarchy).ToList(); }
		static List<MonoBehaviour> Scripts () { return Live().SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList(); }
		internal static List<BoxCollider> Boxes () { return Live().SelectMany(g => g.GetComponents<BoxCollider>()).Where(b => b.enabled).ToList(); }

		// Boxes that start or stop overlapping, one of them under a Rigidbody, tell both objects.
		static void Collide () {
			List<BoxCollider> boxes = Boxes();
			Vector3[] min = boxes.Select(b => b.min).ToArray(), max = boxes.Select(b => b.max).ToArray();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider a = boxes[i], b = boxes[j];
					bool now = (a.GetComponentInParent<Rigidbody>() || b.GetComponentInParent<Rigidbody>())
						&& Enumerable.Range(0, 3).All(k => min[i][k] < max[j][k] && min[j][k] < max[i][k]);
					if (now == touching.Contains((a, b))) continue;
					// Only enter and exit are sent; Unity also sends OnCollisionStay each frame
					// while touching.
					string message = now ? "OnCollisionEnter" : "OnCollisionExit";
					if (now) touching.Add((a, b)); else touching.Remove((a, b));
					Send(a.gameObject, message, new Collision { collider = b }, false, false);
					Send(b.gameObject, message, new Collision { collider = a }, false, false);
				}
		}

		// A script's methods of that name, public or not, taking at most one argument.
		internal static MethodInfo[] Methods (Type type, string name) {
			if (methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
			found = new MethodInfo[0];
			for (Type t = type; found.Length == 0 && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
			return methods[(type, name)] = found;
		}

		// An exception ends only this call, and is logged.
		static object Call (MonoBehaviour s, string name, object value) {
			object result = null;
			foreach (MethodInfo m in Methods(s.GetType(), name)) {
				try { result = m.Invoke(s, m.GetParameters().Length == 1 ? new[] { value } : null); }
				catch (Exception e) { Debug.Log(e.InnerException ?? e); }
			}
			return result;
		}

		internal static object Send (GameObject g, string name, object value, bool upwards, bool required) {
			object result = null;
			bool found = false;
			for (; g != null; g = upwards && g.transform.parent ? g.transform.parent.gameObject : null)
				foreach (MonoBehaviour s in g.GetComponents<MonoBehaviour>())
					if (Methods(s.GetType(), name).Length > 0) {
						found = true;
						result = Call(s, name, value) ?? result;
					}
			if (!found && required) Debug.Log("SendMessage " + name + " has no receiver!");
			return result;
		}

		internal static void Step (MonoBehaviour owner, IEnumerator routine) {
			try {
				if (routine.MoveNext()) routines.Add((owner, routine, Time.timeSinceLevelLoad + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
			}
			catch (Exception e) { Debug.Log(e); }
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour { }
}
