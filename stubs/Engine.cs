// Stand-in for the Unity engine's objects and frame loop: only what the game's scripts and the start use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	/// <summary>
	/// Unity overrides == so that a destroyed object compares equal to null; this stub does not, so
	/// a destroyed object stays non-null.
	/// </summary>
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		public static void Destroy(Object obj, float t = 0) {
			// Without a delay the object goes at once, where Unity destroys it after the current
			// update loop; a component passed here is left in place, where Unity would remove it.
			if (t > 0) {
				Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
			} else {
				Engine.Remove(obj as GameObject);
			}
		}

		public static Object Instantiate(Object original) {
			var map = new Dictionary<Object, Object>();
			var copy = Clone((GameObject)original, map);
			copy.name += "(Clone)";
			foreach (var c in map.Values.OfType<Component>()) {
				Remap(c, map);
			}
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Clone(GameObject src, Dictionary<Object, Object> map) {
			var go = new GameObject(src.name) { tag = src.tag };
			go.SetActive(src.activeSelf);
			go.components.Clear();
			map[src] = go;
			foreach (var c in src.components) {
				var copy = (Component)c.MemberwiseClone();
				map[c] = copy;
				go.components.Add(copy);
			}
			foreach (var child in src.transform.children) {
				Clone(child.gameObject, map);
			}
			return go;
		}

		// Points references that lead inside the copied object at the copy's own parts.
		static void Remap(Component c, Dictionary<Object, Object> map) {
			for (var t = c.GetType(); t != typeof(Object); t = t.BaseType) {
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(c);
					Object mapped;
					if (value is Object[] array) {
						var copy = (Object[])array.Clone();
						for (int i = 0; i < copy.Length; i++) {
							if (copy[i] != null && map.TryGetValue(copy[i], out mapped)) copy[i] = mapped;
						}
						f.SetValue(c, copy);
					} else if (value is Object o && map.TryGetValue(o, out mapped)) {
						f.SetValue(c, mapped);
					}
				}
			}
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// A message no script answers is silently dropped; Unity's default SendMessage logs an
		/// error for a missing receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (var b in components.OfType<MonoBehaviour>().ToArray()) {
				Engine.Send(b, methodName, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return gameObject.animation; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public static void print(object message) {
			Debug.Log(message);
		}

		public void Invoke(string methodName, float time) {
			InvokeRepeating(methodName, time, 0);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Call { target = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		Transform parentTransform;
		internal Transform[] children = new Transform[0];

		// Like Unity, setting the parent keeps the world position.
		public Transform parent {
			get { return parentTransform; }
			// The old parent keeps this transform among its children, and a null parent throws
			// here, whereas Unity detaches the object.
			set {
				var p = position;
				parentTransform = value;
				value.children = value.children.Append(this).ToArray();
				position = p;
			}
		}

		public Vector3 position {
			// World position is the parent's position plus the local one; Unity also applies the
			// parent's rotation and scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public void Translate(Vector3 translation) {
			position = position + translation;
		}

		public void Translate(float x, float y, float z) {
			Translate(new Vector3(x, y, z));
		}

		public void Rotate(float x, float y, float z) {
			rotation.eulerAngles = rotation.eulerAngles + new Vector3(x, y, z);
		}
	}

	/// <summary>
	/// What the start needs to drive the stand-in: the level builder, one frame, a key press and the scene.
	/// </summary>
	public static class Engine {
		internal class Call {
			public MonoBehaviour target;
			public string method;
			public float due, rate;
		}

		public static Action<string> levelBuilder;
		public static bool quit;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Call> invokes = new List<Call>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static string levelToLoad;

		public static IDictionary<string, object> prefs { get { return PlayerPrefs.values; } }

		// Down in the next frame, up in the one after.
		public static void Press(KeyCode key) {
			Input.pressed.Add(key);
		}

		// Takes a prefab and its children out of the scene: they get no messages until instantiated.
		public static GameObject Prefab(GameObject go) {
			objects.Remove(go);
			foreach (var child in go.transform.children) {
				Prefab(child.gameObject);
			}
			return go;
		}

		public static void Frame() {
			Time.deltaTime = Time.step * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.up = Input.down;
			Input.down = Input.pressed;
			Input.pressed = new HashSet<KeyCode>();
			StartNew();
			foreach (var b in Live().OfType<MonoBehaviour>().ToArray()) {
				if (b.enabled) Send(b, "Update", null);
			}
			foreach (var call in invokes.ToArray()) {
				if (call.due > Time.time || !invokes.Contains(call)) continue;
				if (call.rate > 0) {
					call.due += call.rate;
				} else {
					invokes.Remove(call);
				}
				Send(call.target, call.method, null);
			}
			foreach (var d in destroys.ToArray()) {
				if (d.Value > Time.time) continue;
				destroys.Remove(d);
				Remove(d.Key as GameObject);
			}
			var live = Live().ToArray();
			foreach (var a in live.OfType<Animation>()) a.Step();
			foreach (var r in live.OfType<Rigidbody>()) r.Step();
			var cam = Camera.main;
			foreach (var r in live.OfType<Renderer>()) r.Step(cam);
			if (levelToLoad != null) Load();
		}

		internal static IEnumerable<Component> Live() {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components);
		}

		static void StartNew() {
			// Awake comes here, in the next frame together with Start, while Unity calls Awake as
			// soon as the script is created or its object is activated.
			var fresh = Live().OfType<MonoBehaviour>().Where(b => !b.started).ToArray();
			foreach (var b in fresh) {
				b.started = true;
				Send(b, "Awake", null);
			}
			foreach (var b in fresh) Send(b, "Start", null);
		}

		static void Load() {
			string level = levelToLoad;
			levelToLoad = null;
			foreach (var o in objects.ToArray()) Remove(o);
			invokes.Clear();
			destroys.Clear();
			Application.loadedLevelName = level;
			Time.levelLoadTime = Time.time;
			levelBuilder(level);
			StartNew();
		}

		internal static void Remove(GameObject go) {
			if (go == null || go.destroyed) return;
			go.destroyed = true;
			objects.Remove(go);
			invokes.RemoveAll(c => c.target.gameObject == go);
			foreach (var child in go.transform.children) Remove(child.gameObject);
		}

		// Calls a message by name, private methods too, on a script whose object still exists.
		internal static void Send(MonoBehaviour b, string methodName, object value) {
			if (b.gameObject.destroyed) return;
			var m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try {
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}
