// Stand-in for the Unity engine's values and static services: only what the game's scripts and the start use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace UnityEngine {
	/// <summary>
	/// The members are numbered from 0 here, not with Unity's values such as 32 for Space.
	/// </summary>
	public enum KeyCode { Space, Escape, Mouse0 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }
	public enum ForceMode { Impulse }
	public enum TextAnchor { LowerCenter }

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// Any index other than 0 or 1 returns z here; Unity throws for an index outside 0 to 2.
		/// </summary>
		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 toTarget = target - current;
			float distance = toTarget.magnitude;
			return distance <= maxDistanceDelta ? target : current + toTarget * (maxDistanceDelta / distance);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	// Kept as Euler angles: the scripts only copy rotations and spin about z.
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {
		public static float Round(float f) { return (float)Math.Round(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Time {
		/// <summary>
		/// Each frame advances by this fixed 1/30 s times the time scale, whereas Unity measures
		/// the real time between frames.
		/// </summary>
		internal const float step = 1f / 30;
		internal static float levelLoadTime;
		public static float timeScale = 1;
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = step;
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
	}

	public static class Screen {
		/// <summary>
		/// A fixed 600 by 800 screen; Unity reports the real display or window size.
		/// </summary>
		public static int width = 600, height = 800;
	}

	public static class Input {
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; set; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		// Takes effect at the end of the frame; the last level asked for wins.
		public static void LoadLevel(string name) {
			Engine.levelToLoad = name;
		}

		public static void Quit() {
			Engine.quit = true;
		}

		public static void OpenURL(string url) {
			Debug.Log("OpenURL " + url);
		}

		public static NetworkReachability internetReachability {
			get {
				return NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
					? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			}
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) {
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0) {
			object v;
			return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	// A real ICMP echo. Each poll waits at most one frame step for the answer.
	public class Ping {
		readonly Task<bool> answered;

		public Ping(string address) {
			answered = Task.Run(() => {
				try {
					using (var ping = new System.Net.NetworkInformation.Ping()) {
						return ping.Send(address, 2000).Status == IPStatus.Success;
					}
				} catch (PingException) {
					return false;
				}
			});
		}

		public bool isDone { get { return answered.Wait(TimeSpan.FromSeconds(Time.step)) && answered.Result; } }
	}
}
