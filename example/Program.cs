/*
 * Main builds the scene, then for each input line presses its axes and buttons into the static
 * Input, calls Engine.Step once per frame, releases them and prints Status. Status finds the
 * players, the level and the main camera by name and tag, so it relies on Scene.Build having
 * created them and on their staying active.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: builds the scene, then reads lines "FRAMES NAME[=VALUE] ..." from standard input.
/// Each line holds the named axes at VALUE and the named buttons down for FRAMES frames, releases
/// them and prints one status line.
/// </summary>
public static class Program {

	public static void Main () {
		Scene.Build ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			var axes = new Dictionary<string, float> ();
			var buttons = new List<string> ();
			int frames = 0;
			// An empty line, or a negative or non-numeric count, rejects the line; a count of 0 is
			// allowed and only prints the status, without stepping.
			bool readable = words.Length > 0 && int.TryParse (words [0], out frames) && frames >= 0;
			foreach (string word in words.Skip (1)) {
				string[] parts = word.Split ('=');
				if (parts.Length == 1 && parts [0] != "") {
					buttons.Add (parts [0]);
				} else if (parts.Length == 2 && float.TryParse (parts [1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value)) {
					axes [parts [0]] = value;
				} else {
					readable = false;
				}
			}
			if (!readable) {
				Console.WriteLine ("cannot read: " + line);
				continue;
			}
			foreach (var axis in axes) Input.SetAxis (axis.Key, axis.Value);
			// Each line presses its buttons anew, because the release below removes them, so
			// GetButtonDown is true again on the first frame of the next line that names the same
			// button.
			foreach (string button in buttons) Input.SetButton (button, true);
			for (int i = 0; i < frames; i++) Engine.Step ();
			foreach (var axis in axes) Input.SetAxis (axis.Key, 0f);
			foreach (string button in buttons) Input.SetButton (button, false);
			Console.WriteLine (Status ());
		}
	}

	static string Status () {
		FormattableString status = $"t={Time.realtimeSinceStartup:F2} camera={Camera.main.transform.position.x:F2}";
		string text = status.ToString (CultureInfo.InvariantCulture);
		foreach (string name in new[] { "guy1", "guy2" }) {
			PlayerMovement player = GameObject.Find (name).GetComponent<PlayerMovement> ();
			FormattableString part = $" {name}=({player.transform.position.x:F2},{player.transform.position.y:F2}) hearts={Hearts (player)} bag={player.MoneyBag.sprite.name} living={player.Living}";
			text += part.ToString (CultureInfo.InvariantCulture);
		}
		// The enemy prefab sits under the inactive holder, so only placed enemies whose Alive flag
		// is set are counted.
		int enemies = GameObject.FindGameObjectsWithTag ("Enemy").Count (enemy => enemy.GetComponent<EnemyController> ().Alive);
		return text + " enemies=" + enemies + " level=" + GameObject.Find ("Level").transform.childCount;
	}

	// A player's HP as its white hearts show it.
	public static int Hearts (PlayerMovement player) {
		return new[] { player.Heart1, player.Heart2, player.Heart3 }.Count (heart => heart.color == Color.white);
	}
}
