// Stand-in for the Unity engine's components, camera and raycasts: only what the game's scripts and the start use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Texture : Object { }

	public class Material : Object {
		public Texture mainTexture;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { return colors[propertyName]; }
	}

	public class TextMesh : Component {
		public string text;
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
		bool visible;

		// OnBecameInvisible when the object leaves the main camera's view.
		internal void Step(Camera cam) {
			bool now = cam != null && cam.Sees(transform.position);
			if (visible && !now && enabled) gameObject.SendMessage("OnBecameInvisible");
			visible = now;
		}
	}

	public class Rigidbody : Component {
		public RigidbodyConstraints constraints;
		Vector3 velocity;

		/// <summary>
		/// The mode and mass are ignored: the force is added to velocity as is, which matches
		/// Unity's Impulse only for a body of mass 1.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) {
			velocity = velocity + force;
		}

		internal void Step() {
			// Any constraint at all stops all motion here, while Unity freezes only the axes
			// named.
			if (constraints != RigidbodyConstraints.None) return;
			velocity.y -= 9.81f * Time.deltaTime;
			transform.Translate(velocity * Time.deltaTime);
		}
	}

	public class AnimationState {
		public float speed = 1;
		internal float length, time;
		internal Vector3[] path;
	}

	public class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;

		public AnimationState this[string name] { get { return states[name]; } }
		public bool isPlaying { get { return playing != null; } }

		// A clip runs for its length; with a path it moves the object from the first point to the second.
		public void AddClip(string name, float length, params Vector3[] path) {
			states[name] = new AnimationState { length = length, path = path };
		}

		/// <summary>
		/// Always returns true, and an unknown name throws; Unity returns false when the clip
		/// cannot be played.
		/// </summary>
		public bool Play(string name) {
			playing = states[name];
			playing.time = 0;
			return true;
		}

		internal void Step() {
			if (playing == null) return;
			playing.time += Time.deltaTime * playing.speed;
			float done = Math.Min(1, playing.time / playing.length);
			if (playing.path.Length == 2) transform.position = playing.path[0] + (playing.path[1] - playing.path[0]) * done;
			if (done >= 1) playing = null;
		}
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Collider collider;
	}

	// A box of the given size around the object's position.
	public class Collider : Component {
		readonly Vector3 size = new Vector3(1, 1, 1);

		internal float Cross(Ray ray) {
			float near = 0, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float low = transform.position[i] - size[i] / 2, high = low + size[i];
				float o = ray.origin[i], d = ray.direction[i];
				if (d == 0) {
					if (o < low || o > high) return float.PositiveInfinity;
					continue;
				}
				float t1 = (low - o) / d, t2 = (high - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : float.PositiveInfinity;
		}
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			// A collider that contains the ray's origin is hit at distance 0 here; Unity's
			// raycasts skip such colliders.
			foreach (var c in Engine.Live().OfType<Collider>()) {
				float d = c.Cross(ray);
				if (d <= distance) {
					distance = d;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}
	}

	// Orthographic, looking along +z.
	public class Camera : Behaviour {
		public float orthographicSize = 25;

		public static Camera main {
			get { return Engine.Live().OfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); }
		}

		float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 p) {
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + (2 * p.x / Screen.width - 1) * halfWidth, c.y + (2 * p.y / Screen.height - 1) * orthographicSize, c.z), new Vector3(0, 0, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 v) {
			Vector3 c = transform.position;
			return new Vector3(((v.x - c.x) / halfWidth + 1) * Screen.width / 2, ((v.y - c.y) / orthographicSize + 1) * Screen.height / 2, v.z - c.z);
		}

		internal bool Sees(Vector3 v) {
			Vector3 p = WorldToScreenPoint(v);
			return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height && p.z > 0;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}
}
