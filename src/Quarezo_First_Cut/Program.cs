// The Unity player's part: builds the two scenes in code and plays a frame for each typed line.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Level 0 is only marked pending here, so the menu is built on the first frame that Play runs.
	/// Reading stops at end of input or once Application.isQuitting is set, which is checked before
	/// each read.
	/// </summary>
	public static void Main () {
		Engine.levels = new Action[] { Menu, Bunker };
		Application.LoadLevel (0);
		string line;
		while (!Application.isQuitting && (line = Console.ReadLine ()) != null) {
			Play (line);
		}
	}

	/// <summary>
	/// A line runs one frame by default. "wait S" runs S × 10 frames, matching the engine's tenth
	/// of a second per frame, so "wait 1.9" runs 19 frames and "wait 0" runs none. Keys named on a
	/// line are held for all of its frames and released afterwards.
	/// </summary>
	public static void Play (string line) {
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		if (words.Length == 2 && words[0] == "wait" && float.TryParse (words[1], out float seconds)) {
			frames = (int) Math.Round (seconds * 10);
		}
		else if (line.StartsWith ("at ")) {
			GameObject target = GameObject.Find (line.Substring (3)), player = GameObject.Find ("Player");
			if (target == null || player == null) {
				Console.WriteLine ("Cannot stand at " + line.Substring (3));
				return;
			}
			var position = target.transform.position;
			player.transform.position = new Vector3 (position.x, position.y, position.z - 1.5f);
		}
		else {
			foreach (string word in words) {
				// Enum.TryParse also accepts digits, so "7" gives an unnamed KeyCode that
				// IsDefined then rejects; matching is case-sensitive, so "e" is reported as no key
				// too.
				if (Enum.TryParse (word, out KeyCode key) && Enum.IsDefined (key)) {
					Input.keys.Add (key);
				}
				else {
					Console.WriteLine ("No key " + word);
				}
			}
		}
		for (; frames > 0; frames--) {
			Engine.Frame ();
		}
		Input.keys.Clear ();
	}

	static void Menu () {
		var menu = new GameObject ("Menu");
		menu.AddComponent<AudioSource> ().clip = Clip ("start", 2);
		Set (menu.AddComponent<MenuScript> (), ("enterText", new[] { Text ("Enter Text", "Press Enter"), Text ("Enter Text Shadow", "Press Enter") }));
	}

	/// <summary>
	/// Objects sit along the x axis with y and z at 0: player -10, Door Lock 10, Airlock 20, Bunker
	/// Door 30, locks 50 to 100 and pad 120.
	/// </summary>
	static void Bunker () {
		var player = Make ("Player", -10, "Player");
		player.AddComponent<CharacterController> ().height = 1.8f;
		player.AddComponent<Crouch> ();
		player.AddComponent<HideLockMouseCursor> ();
		Set (player.AddComponent<FirstPersonInteract> (), ("castPoint", player.transform), ("textDisplay", Text ("Interact Text", "Press E")), ("sightDistance", 2f));

		var sounds = new GameObject ("Sound Manager");
		var sources = Enumerable.Range (0, 5).Select (i => sounds.AddComponent<AudioSource> ()).ToArray ();
		sources[2].clip = Clip ("ambient", 60);
		Set (sounds.AddComponent<SoundManager> (), ("sound", sources), ("dialogueClip", Enumerable.Range (0, 24).Select (i => Clip ("line " + i, 3)).ToArray ()), ("breathingClip", Clip ("breathing", 4)));

		var controller = new GameObject ("Game Controller").AddComponent<GameController> ();
		var panel = Interactable ("Panel", 0, "DialogueObject");
		Set (panel.AddComponent<DialogueObject> (), ("voiceClipNo", 0));
		string[] numbers = { "One", "Two", "Three", "Four", "Five", "Six" };
		for (int i = 1; i <= 6; i++) {
			// For i = 3, boltThree is set true and lightThree becomes a red Light 3 under the
			// panel; lock 3 goes to x 70 with lock number and voice clip 3.
			Set (controller, ("bolt" + numbers[i - 1], true), ("light" + numbers[i - 1], RedLight (panel, "Light " + i)));
			var bolt = Interactable ("Bunker Lock " + i, 40 + 10 * i, "BunkerLock");
			bolt.AddComponent<AudioSource> ().clip = Clip ("unbolt", 1);
			Set (bolt.AddComponent<BunkerLock> (), ("m_lockNumber", i), ("voiceClipNo", i));
			RedLight (bolt, "Lock Light");
		}
		var doorLock = Interactable ("Door Lock", 10, "DoorLock");
		doorLock.AddComponent<AudioSource> ().clip = Clip ("unlock", 1);
		Set (doorLock.AddComponent<DoorLock> (), ("doorToUnlock", Door ("Airlock", 20)));

		var pad = Interactable ("Landing Pad", 120);
		Set (pad.AddComponent<DialogueObject> (), ("voiceClipNo", 21));
		pad.AddComponent<AudioSource> ().clip = Clip ("take-off", 5);
		pad.transform.Find ("Interact Light").GetComponent<Light> ().enabled = false;
		Set (controller, ("bunkerDoor", Door ("Bunker Door", 30)), ("panel", panel), ("landingPad", pad));

		var toxic = Make ("Toxic Atmosphere", 55);
		toxic.AddComponent<ToxicAtmosphere> ();
		// A 25-wide trigger centred at x 55 spans 42.5 to 67.5, so it covers locks 1 and 2 (x 50
		// and 60) but not lock 3 (x 70).
		Box (toxic, 25, true);
	}

	static GameObject Make (string name, float x, string tag = "Untagged") {
		var o = new GameObject (name);
		o.tag = tag;
		o.transform.position = new Vector3 (x, 0, 0);
		return o;
	}

	static GameObject Interactable (string name, float x, string tag = "Untagged") {
		var o = Make (name, x, tag);
		Box (o);
		Child (o, "Interact Light").AddComponent<Light> ();
		return o;
	}

	/// <summary>
	/// The parent holds a 4-wide trigger and the clips, with opens at index 0 and closes at 1; the
	/// child Door holds the solid box.
	/// </summary>
	static AutomaticDoors Door (string name, float x) {
		var o = Make (name, x);
		Box (o, 4, true);
		o.AddComponent<AudioSource> ();
		var doors = o.AddComponent<AutomaticDoors> ();
		Set (doors, ("clips", new[] { Clip ("opens", 1), Clip ("closes", 1) }), ("unlocked", false));
		Box (Child (o, "Door"));
		return doors;
	}

	static GameObject Child (GameObject parent, string name) {
		var o = Make (name, parent.transform.position.x);
		o.transform.parent = parent.transform;
		return o;
	}

	static Light RedLight (GameObject parent, string name) {
		var light = Child (parent, name).AddComponent<Light> ();
		light.color = new Color (1, 0, 0);
		return light;
	}

	static void Box (GameObject o, float size = 1, bool trigger = false) {
		var box = o.AddComponent<BoxCollider> ();
		box.size = new Vector3 (size, size, size);
		box.isTrigger = trigger;
	}

	static GameObject Text (string name, string text) {
		var o = new GameObject (name);
		o.AddComponent<Text> ().text = text;
		return o;
	}

	/// <summary>
	/// Mono at 44100 Hz, so a 2-second clip has 88200 samples; fractional samples are truncated by
	/// the int cast.
	/// </summary>
	static AudioClip Clip (string name, float seconds) => AudioClip.Create (name, (int) (seconds * 44100), 1, 44100, false);

	/// <summary>
	/// Sets named instance fields, public or private, by reflection in the given order, so a
	/// repeated name keeps its last value; a value that doesn't fit the field's type makes SetValue
	/// throw.
	/// </summary>
	static void Set (object component, params (string name, object value)[] fields) {
		foreach (var field in fields) {
			component.GetType ().GetField (field.name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue (component, field.value);
		}
	}
}
