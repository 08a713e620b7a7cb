/*
 * Drives the game through its text interface and checks what it prints. Start feeds lines to
 * Console input and runs Main, which rebuilds from the menu. Play runs more lines in whatever
 * scene the last call left. Both redirect Console output and split it into non-empty lines. Each
 * test begins with Start because the scene, timers and quit flag are static and carry over between
 * tests.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {

	static string[] Start (params string[] lines) {
		Console.SetIn (new StringReader (string.Join ("\n", lines)));
		return Capture (Program.Main);
	}

	static string[] Play (params string[] lines) => Capture (() => Array.ForEach (lines, Program.Play));

	static string[] Capture (Action run) {
		var output = new StringWriter ();
		Console.SetOut (output);
		run ();
		return output.ToString ().Split ('\n', StringSplitOptions.RemoveEmptyEntries);
	}

	static void Bunker () => Start ("Return", "wait 2", "");

	/// <summary>
	/// Unlock(1, 2) plays "at Bunker Lock 1", "E", "at Bunker Lock 2", "E" and then 300 frames,
	/// which is 30 seconds of game time.
	/// </summary>
	static string[] Unlock (params int[] locks) => Play (locks.SelectMany (i => new[] { "at Bunker Lock " + i, "E" }).Append ("wait 30").ToArray ());

	[Fact]
	public void MenuLoadsTheBunkerAfterTheStartClipAndEscapeQuits () {
		var output = Start ("Return", "wait 1.9");
		Assert.Equal (2, output.Count (l => l.EndsWith (": LoAding...")));
		Assert.DoesNotContain ("Sound Manager plays line 20", output);
		Assert.Contains ("Sound Manager plays line 20", Play ("", ""));
		Start ("Escape");
		Assert.True (Application.isQuitting);
		// Cleared so that the next Main call does not stop before reading a line.
		Application.isQuitting = false;
	}

	[Fact]
	public void PromptShowsWithinSightAndEUsesThePanel () {
		Bunker ();
		// At z -2.6 the panel box's near face (z -0.5) is 2.1 away, beyond the sightDistance of 2;
		// "at Panel" moves the player to z -1.5, only 1.0 away.
		GameObject.Find ("Player").transform.position = new Vector3 (0, 0, -2.6f);
		Assert.DoesNotContain ("Interact Text: Press E", Play (""));
		Assert.Equal (new[] { "Interact Text: Press E", "Interact Text: hidden", "Panel/Interact Light: off" }, Play ("at Panel", "E", ""));
	}

	[Fact]
	public void DoorLockUnlocksTheAirlock () {
		Bunker ();
		Assert.DoesNotContain ("Airlock plays opens", Play ("at Airlock", "", "at Door Lock", "E"));
		var output = Play ("at Airlock", "", "at Door Lock").Where (l => l.StartsWith ("Airlock"));
		Assert.Equal (new[] { "Airlock plays opens", "Airlock/Door: hidden", "Airlock plays closes", "Airlock/Door: shown" }, output);
	}

	[Fact]
	public void SixBunkerLocksOpenTheBunkerDoorAndLightTheLandingPad () {
		Bunker ();
		var five = Unlock (1, 2, 3, 4, 5).Concat (Play ("at Bunker Door", ""));
		Assert.DoesNotContain ("Bunker Door plays opens", five);
		var six = Unlock (6).Concat (Play ("at Bunker Door", ""));
		Assert.Single (five.Concat (six), l => l == "Sound Manager plays line 23");
		// Twelve lights were made red: six under the panel, one per lock, and one on each of the
		// six locks.
		Assert.Equal (12, five.Concat (six).Count (l => l.EndsWith (": RGBA(0, 1, 0, 1)")));
		foreach (var line in new[] { "line 18", "Bunker Door plays opens", "Panel/Interact Light: off", "Landing Pad/Interact Light: RGBA(1, 1, 1, 1)" }) {
			Assert.Contains (six, l => l.EndsWith (line));
		}
		Assert.Equal ("Untagged", GameObject.Find ("Panel").tag);
		Assert.Equal ("DialogueObject", GameObject.Find ("Landing Pad").tag);
	}

	[Fact]
	public void LandingPadTakesOffBackToTheMenu () {
		Bunker ();
		Unlock (1, 2, 3, 4, 5, 6);
		var output = Play ("at Landing Pad", "E", "wait 4.8");
		Assert.Contains ("Sound Manager plays line 21", output);
		Assert.Contains ("Landing Pad plays take-off", output);
		Assert.DoesNotContain ("Enter Text: Press Enter", output);
		Assert.Contains ("Enter Text: Press Enter", Play ("wait 0.3"));
	}

	[Fact]
	public void VoiceLineWaitsForTheOnePlaying () {
		Bunker ();
		Assert.DoesNotContain ("Sound Manager plays line 0", Play ("at Panel", "E", "wait 2.6"));
		Assert.Contains ("Sound Manager plays line 0", Play ("wait 0.3"));
	}

	[Fact]
	public void ToxicAtmosphereStartsAndStopsTheBreathing () {
		Bunker ();
		// Locks 1 and 2 (x 50 and 60) lie inside the toxic trigger and lock 3 (x 70) does not;
		// Substring(14) strips "Sound Manager ".
		var output = Play ("at Bunker Lock 1", "wait 3", "at Bunker Lock 3", "at Bunker Lock 2", "wait 4").Where (l => l.EndsWith ("breathing") || l.EndsWith ("line 14"));
		Assert.Equal (new[] { "plays breathing", "plays line 14", "stops breathing", "plays breathing" }, output.Select (l => l.Substring (14)));
	}

	[Fact]
	public void LeftShiftCrouches () {
		Bunker ();
		// LeftShift is held only for that line's single frame, so the next blank line returns the
		// height to 1.8.
		Assert.Contains ("Player: height 0.8", Play ("LeftShift"));
		Assert.Contains ("Player: height 1.8", Play (""));
	}

	[Fact]
	public void CursorIsLockedAndHiddenInTheBunker () {
		Bunker ();
		Assert.Equal (CursorLockMode.Locked, Cursor.lockState);
		Assert.False (Cursor.visible);
	}
}
