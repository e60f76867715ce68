/*
 * Drives the game from typed commands: Main installs Levels.Build as the engine's level builder
 * before the first load, and Run maps each line to engine calls followed by one or more frames so
 * the scripts react. Objects are found by name in the live scene, prefabs in Levels.prefabs, and
 * any exception a command raises is printed as its type and message while the loop goes on.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays the engine's part: loads mainMenu, then runs one typed command a line until the input
/// ends or the game quits.
/// </summary>
public static class Program {
	public static void Main() {
		Engine.levelBuilder = Levels.Build;
		Run("load mainMenu");
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null;) Run(line);
	}

	public static void Run(string line) {
		// Split at single spaces: for spawn coin 0 10, words[1] is coin, and words[2] and words[3]
		// give x 0 and y 10.
		string[] words = line.Trim().Split(' ');
		string rest = string.Join(" ", words.Skip(1));
		try {
			switch (words[0]) {
			case "load":
				// LoadLevel only records the name; the frame after it clears the scene, builds the
				// level and starts its scripts.
				Application.LoadLevel(rest);
				Engine.Frame();
				break;
			case "tap":
				Input.mousePosition = Camera.main.WorldToScreenPoint(Find(rest).transform.position);
				Press(KeyCode.Mouse0);
				break;
			case "key":
				Press((KeyCode)Enum.Parse(typeof(KeyCode), rest));
				break;
			case "button":
				Button(words[1], words.Length > 2 ? string.Join(" ", words.Skip(2)) : null);
				break;
			case "hit":
				var hero = Engine.objects.First(o => o.GetComponent<player>() != null);
				var touched = (GameObject)GameObject.Instantiate(Prefab(rest), hero.transform.position, Quaternion.identity);
				hero.SendMessage("OnTriggerEnter", touched.GetComponent<Collider>());
				Engine.Frame();
				break;
			case "spawn":
				var prefab = Prefab(words[1]);
				GameObject.Instantiate(prefab, new Vector3(Number(words[2]), Number(words[3]), prefab.transform.position.z), Quaternion.identity);
				Engine.Frame();
				break;
			case "wait":
				// Counts game time: each frame adds 1/30 s times Time.timeScale, so wait 1 at
				// scale 1 runs about 30 frames.
				float end = Time.time + Number(rest);
				while (Time.time < end && !Engine.quit) Engine.Frame();
				break;
			case "show":
				Show();
				break;
			case "":
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
			}
		} catch (Exception e) {
			Console.WriteLine(e.GetType().Name + ": " + e.Message);
		}
	}

	/// <summary>
	/// In the first frame the key reads as down, in the second as up.
	/// </summary>
	static void Press(KeyCode key) {
		Engine.Press(key);
		Engine.Frame();
		Engine.Frame();
	}

	// A UI button's click: that public method of the level's script.
	static void Button(string method, string argument) {
		// Only the first script on each active object is tried, and the first one declaring a
		// public method of that name gets the call.
		var scripts = Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<MonoBehaviour>()).Where(b => b != null);
		foreach (var script in scripts) {
			var m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (m == null) continue;
			m.Invoke(script, argument == null ? null : new object[] { argument });
			Engine.Frame();
			return;
		}
		throw new ArgumentException("no button " + method);
	}

	static GameObject Find(string name) {
		// The newest active object of that name; clones carry a (Clone) suffix, so they never
		// match a plain name.
		var found = Engine.objects.LastOrDefault(o => o.name == name && o.activeInHierarchy);
		if (found == null) throw new ArgumentException("no object " + name);
		return found;
	}

	static GameObject Prefab(string name) {
		GameObject prefab;
		if (!Levels.prefabs.TryGetValue(name, out prefab)) throw new ArgumentException("no prefab " + name);
		return prefab;
	}

	static float Number(string text) {
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static void Show() {
		Console.WriteLine("level " + Application.loadedLevelName + ", time scale " + Time.timeScale);
		foreach (var o in Engine.objects.Where(o => o.activeInHierarchy)) {
			var mesh = o.GetComponent<TextMesh>();
			var text = o.GetComponent<UnityEngine.UI.Text>();
			var look = o.GetComponent<Renderer>();
			var gray = o.GetComponent<GrayscaleEffect>();
			Console.WriteLine(o.name + " " + o.transform.position
				+ (mesh != null ? " \"" + mesh.text + "\"" : "")
				+ (text != null ? " \"" + text.text + "\"" : "")
				+ (look != null && look.material.mainTexture != null ? " " + look.material.mainTexture.name : "")
				+ (look != null && !look.enabled ? " hidden" : "")
				+ (gray != null && gray.enabled ? " grayscale" : ""));
		}
		Console.WriteLine("prefs: " + string.Join(", ", Engine.prefs.Select(p => p.Key + " = " + p.Value)));
	}
}
