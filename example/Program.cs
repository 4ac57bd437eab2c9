/*
 * Does the Unity player's part: builds the game's scene through the engine stand-in, then runs its
 * frames and delivers the clicks typed on standard input, printing what is on screen after each.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	static readonly string[] buildingNames = { "fireStation", "policeStation",
		"factorySmallGreen", "factorySmallRed", "factorySmallTan",
		"factoryMediumTan", "factoryMediumRed", "factoryMediumGreen",
		"factoryLargeTan", "factoryLargeRed", "factoryLargeGreen",
		"factorySingleRed", "factorySingleGreen", "factorySingleTan",
		"factoryCornerRed", "factoryCornerGreen", "factoryCornerTan",
		"donutShop", "burgerShop", "church", "iceCreamShop", "townHallRed", "townHallTan",
		"shopBlue", "shopGreen", "shopRed" };

	// Builds scene 0, as the editor holds it: the prefabs first, kept out of the scene.
	public static void Build (int level) {
		// A prefab made with inScene false is invisible to GameObject.Find and gets no messages;
		// only clones of it enter the scene.
		GameObject tag = new GameObject("priceTag", false);
		tag.AddComponent<Canvas>();
		tag.AddComponent<priceTagScript>();
		GameObject tagText = new GameObject("Text", false);
		tagText.AddComponent<Text>();
		tagText.transform.SetParent(tag.transform);
		// Adding "emptySpot" to the 26 building names gives 27 prefabs, and every one of them is
		// created before the loop below reads the dictionary.
		var prefabs = buildingNames.Prepend("emptySpot").ToDictionary(n => n, n => new GameObject(n, false));
		foreach (GameObject prefab in prefabs.Values) {
			buildingScript building = prefab.AddComponent<buildingScript>();
			building.priceTag = tag.GetComponent<Canvas>();
			// Each prefab gets a reference to every prefab, itself included; memberwise copies
			// made from it later hold the same references.
			foreach (var pair in prefabs) {
				typeof(buildingScript).GetField(pair.Key).SetValue(building, pair.Value);
			}
			// Engine.Frame sends OnMouseDown only to an object that has a Collider, so without one
			// Press would do nothing.
			prefab.AddComponent<Collider>();
		}

		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		// GUI.Button draws a Texture under its name, so each button using this texture is listed
		// as "locked".
		camera.AddComponent<guiScript>().lockTexture = new Texture { name = "locked" };
		foreach (string name in new[] { "cash", "goal" }) {
			new GameObject(name).AddComponent<Text>().gameObject.AddComponent<textScript>();
		}
		new GameObject("won").AddComponent<Text>();
		new GameObject("AdmobVNTISInterstitialObject").AddComponent<AdmobVNTIS_Interstitial>();
		new GameObject("AdmobMIRETRAObject").AddComponent<AdmobMIRETRA>();
		new GameObject("AdmobMIRETRAInterstitialObject").AddComponent<AdmobMIRETRA_Interstitial>();
		for (int i = 0; i < 4; i++) {
			// Spacing the plots 10 apart lets Show print x / 10 as the plot number 0 to 3.
			GameObject.Instantiate(prefabs[buildingNames[i]], new Vector3(10 * i, 0, 0), Quaternion.identity);
		}
		AddButton<clickToShowBanner>("showBanner");
		AddButton<clickToHideBanner>("hideBanner");
		AddButton<clickToShowMargin>("margin");
		AddButton<clickToShowMarginAndThenAlign>("marginAndAlign");
		AddButton<clickToShowRules>("rules");
		AddButton<clicktoloadinterstitial>("interstitial");
	}

	static void AddButton<T> (string name) where T : MonoBehaviour, new() {
		new GameObject(name).AddComponent<T>().gameObject.AddComponent<Collider>();
	}

	// The plots, left to right.
	public static GameObject[] Plots () {
		// Prefabs never enter Engine.scene, so this list holds only placed plots and their
		// replacements.
		return Engine.scene.Where(o => o.GetComponent<buildingScript>() != null).OrderBy(o => o.transform.position.x).ToArray();
	}

	public static void Wait (float seconds) {
		// The seconds are rounded to 0.02 s frames: 3 s runs 150 frames and 0.5 s runs 25.
		for (int frames = (int)Math.Round(seconds / 0.02f); frames > 0; frames--) {
			Engine.Frame(0.02f);
		}
	}

	public static void Click (float x, float y) {
		// No hit object is passed, so the click reaches only GUI.Button rectangles.
		Engine.Frame(0.02f, new Vector3(x, y, 0));
	}

	// A click on the object, off every GUI button.
	public static void Press (GameObject target) {
		// Input.click is still set here, so GetMouseButtonDown(0) returns true during this frame.
		Engine.Frame(0.02f, new Vector3(-1, -1, 0), target);
	}

	static void Main () {
		Engine.Run(Build);
		// This first frame runs every Start and draws the opening GUI before anything is shown.
		Engine.Frame(0.02f);
		Show();
		for (string line; (line = Console.ReadLine()) != null; ) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// The key joins the first word with the word count, so "click 100 300" becomes "click
			// 3"; a one-word line gives "", which matches no command.
			string command = words.Length > 1 ? words[0] + " " + words.Length : "";
			if (command == "wait 2" && float.TryParse(words[1], out float seconds)) {
				Wait(seconds);
			} else if (command == "click 3" && float.TryParse(words[1], out float x) && float.TryParse(words[2], out float y)) {
				Click(x, y);
			} else if (command == "press 2" && (int.TryParse(words[1], out int plot) ? Plots().ElementAtOrDefault(plot) : GameObject.Find(words[1])) is GameObject target) {
				Press(target);
			} else {
				Console.WriteLine("unknown command, skipped: " + line);
				// Skipping Show means an unknown line prints only this warning.
				continue;
			}
			Show();
		}
	}

	static void Show () {
		Console.WriteLine(string.Join("  ", new[] { "cash", "goal", "won" }.Select(n => n + " \"" + GameObject.Find(n).GetComponent<Text>().text + "\"")));
		foreach (GameObject plot in Plots()) {
			Transform tag = plot.transform.FindChild("priceTag(Clone)");
			Text text = tag?.FindChild("Text").GetComponent<Text>();
			// Only an exact red or green is named; the default dark grey prints no colour word.
			string colour = text?.color == Color.red ? " red" : text?.color == Color.green ? " green" : "";
			Console.WriteLine("plot " + plot.transform.position.x / 10 + ": " + plot.name
				+ (text == null ? "" : " " + text.text + colour + " at height " + tag.localPosition.y.ToString("0.0")));
		}
		if (Engine.buttons.Count > 0) {
			// These are the labels that OnGUI drew during the last frame.
			Console.WriteLine("buttons: " + string.Join(", ", Engine.buttons));
		}
	}
}
