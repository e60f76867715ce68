/*
 * Builds the scene for a level name by hand: Build empties the shared prefab table, makes the main
 * menu, the player shop or, for names starting with gameplay, the running game, and lets Fill
 * supply the reference fields scripts leave null. Objects made through Prefab, and the entries of
 * GameObject array fields, are recorded in prefabs and at the end handed to Engine.Prefab, which
 * keeps them out of the live scene until instantiated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds each level's objects in code, with the fields a scene would fill. Textures and
/// materials are blank placeholders.
/// </summary>
public static class Levels {
	public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	public static void Build(string level) {
		prefabs.Clear();
		if (level == "mainMenu") {
			var menu = new GameObject("mainMenu").AddComponent<mainMenu>();
			menu.cam = MainCamera();
			menu.pingAddress = "127.0.0.1";
			Fill(menu);
			// ExitMenu exists only once Fill has made it a child object, so hiding it comes after
			// Fill; cam, set before Fill, is kept.
			menu.ExitMenu.SetActive(false);
			string[] buttons = { "play", "more", "exit", "leaderboard", "Achi", "play1", "play2" };
			for (int i = 0; i < buttons.Length; i++) Box(buttons[i], 0, 15 - 5 * i);
		} else if (level == "ChosePlayer") {
			var shop = new GameObject("CoinDislay").AddComponent<CoinDislay>();
			Fill(shop);
			foreach (var f in typeof(CoinDislay).GetFields().Where(f => f.Name.StartsWith("Play") || f.Name == "_BuyMoreCoin")) {
				((GameObject)f.GetValue(shop)).SetActive(false);
			}
		} else if (level.StartsWith("gameplay")) {
			Gameplay();
		}
		foreach (var prefab in prefabs.Values) Engine.Prefab(prefab);
	}

	static void Gameplay() {
		var gray = MainCamera().gameObject.AddComponent<GrayscaleEffect>();
		gray.enabled = false;
		new GameObject("staticSpeed").AddComponent<staticSpeed>();
		var score = Box("scoreDisplayer", 0, 20);
		score.AddComponent<TextMesh>();
		score.AddComponent<scoreDisplayer>().incrementSpeed = 10;
		var shield = Box("shield", -10, -10);
		shield.AddComponent<shieldPosition>();
		shield.renderer.enabled = false;

		var hero = Box("player", -10, -10);
		hero.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		var clips = hero.AddComponent<Animation>();
		// A jump slides the hero from x -10 to x 10 at y -10 in 0.5 s, which at the fixed 1/30 s
		// step is about 15 frames.
		clips.AddClip("leftToRightJump", 0.5f, new Vector3(-10, -10, 0), new Vector3(10, -10, 0));
		clips.AddClip("rightToLeftJump", 0.5f, new Vector3(10, -10, 0), new Vector3(-10, -10, 0));
		foreach (var clip in new[] { "powerAnimation1", "powerAnimation2", "powerAnimation3", "leftToDie", "rightToDie" }) {
			clips.AddClip(clip, 1);
		}
		var p = hero.AddComponent<player>();
		p.animSpeed = 1;
		p.runAnimationTextureSpeed = 10;
		p.grayEffect = gray;
		p.shieldTransform = shield.transform;
		p.shiledRender = shield.renderer;

		var star = Prefab("ninjaShuriken", "enemy");
		star.AddComponent<shurikenEnemy>();
		Prefab("bee", "enemy");
		Prefab("squaril", "enemy");
		Prefab("tree", "enemy");
		Prefab("Climbing", "enemy").AddComponent<climbingEnemy>().Shuriken = star;
		Prefab("coin", "coin").AddComponent<Coin>();
		// A separate prefab from the live shield above, which Box does not record; once this one
		// leaves the scene, a lookup by name finds the live one.
		Prefab("shield", "Untagged");
		p.playAgainMenu = Prefab("playAgainMenu", "Untagged");
		Fill(p.playAgainMenu.AddComponent<gameEndMenu>());
		string[] buttons = { "play", "Menu", "leader" };
		for (int i = 0; i < buttons.Length; i++) Box(buttons[i], 8 * i - 8, -5).transform.parent = p.playAgainMenu.transform;
		Fill(p);
	}

	static Camera MainCamera() {
		var go = new GameObject("Main Camera") { tag = "MainCamera" };
		go.transform.position = new Vector3(0, 0, -10);
		return go.AddComponent<Camera>();
	}

	// Something that can be seen, tapped and touched.
	static GameObject Box(string name, float x, float y) {
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		go.AddComponent<Renderer>();
		go.AddComponent<Collider>();
		return go;
	}

	static GameObject Prefab(string name, string tag) {
		var go = Box(name, 0, 0);
		go.tag = tag;
		return prefabs[name] = go;
	}

	// Fills each public field still empty: objects and components as children named after the
	// field, 4 texture frames, 3 of any other array.
	static void Fill(Component script) {
		foreach (var f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			var t = f.FieldType;
			// Value-type fields box to non-null and are skipped, so only null references are
			// filled; strings stay null.
			if (f.GetValue(script) != null || t == typeof(string)) continue;
			object value;
			if (t == typeof(Texture[])) {
				value = Enumerable.Range(0, 4).Select(i => new Texture { name = f.Name + i }).ToArray();
			} else if (t == typeof(Color[])) {
				value = new[] { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1) };
			} else if (t == typeof(GameObject[])) {
				// These objects are not children: they enter the prefab table as the field name
				// plus 0 to 2.
				value = Enumerable.Range(0, 3).Select(i => prefabs[f.Name + i] = new GameObject(f.Name + i)).ToArray();
			} else if (t == typeof(Renderer[])) {
				value = Enumerable.Range(0, 3).Select(i => Child(script, f.Name + i).AddComponent<Renderer>()).ToArray();
			} else if (t == typeof(GameObject)) {
				value = Child(script, f.Name);
			} else if (t.IsSubclassOf(typeof(Component))) {
				value = Child(script, f.Name).AddComponent(t);
			} else {
				var asset = (UnityEngine.Object)Activator.CreateInstance(t);
				asset.name = f.Name;
				value = asset;
			}
			f.SetValue(script, value);
		}
	}

	static GameObject Child(Component parent, string name) {
		var go = new GameObject(name);
		// The parent setter keeps the world position, so the child stays at the origin: under a
		// parent at (-10, -10, 0) its local position is (10, 10, 0).
		go.transform.parent = parent.transform;
		return go;
	}
}
