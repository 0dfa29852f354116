using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Builds the game with the start's own scene and drives it as a player would: typed input and frames.
/// </summary>
static class Game {

	public static void Start () {
		Console.SetError (TextWriter.Null);
		Engine.Reset ();
		Scene.Build ();
		Engine.Step ();
	}

	// Inputs are "Axis=value" or "Button"; they are held for the frames, then released.
	public static void Run (int frames, params string[] inputs) {
		Hold (inputs, true);
		for (int i = 0; i < frames; i++) Engine.Step ();
		Hold (inputs, false);
	}

	static void Hold (string[] inputs, bool held) {
		foreach (string input in inputs) {
			string[] parts = input.Split ('=');
			if (parts.Length == 2) Input.SetAxis (parts [0], held ? float.Parse (parts [1], CultureInfo.InvariantCulture) : 0f);
			else Input.SetButton (input, held);
		}
	}

	// Steers a player with its axes until it stands near the point.
	public static void WalkTo (int number, float x, float y) {
		string suffix = number == 1 ? "" : "2";
		for (int i = 0; i < 1000; i++) {
			Vector3 at = Guy (number).transform.position;
			float dx = Math.Abs (x - at.x) < .15f ? 0 : Math.Sign (x - at.x), dy = Math.Abs (y - at.y) < .15f ? 0 : Math.Sign (y - at.y);
			if (dx == 0 && dy == 0) break;
			Input.SetAxis ("Horizontal" + suffix, dx);
			Input.SetAxis ("Vertical" + suffix, dy);
			Engine.Step ();
		}
		Hold (new[] { "Horizontal" + suffix + "=0", "Vertical" + suffix + "=0" }, false);
	}

	// Player 1 attacks.
	public static void Swing () {
		Run (1, "Fire1");
		Run (1);
	}

	public static PlayerMovement Guy (int number) { return GameObject.Find ("guy" + number).GetComponent<PlayerMovement> (); }
	public static LevelImporter Level { get { return GameObject.Find ("Level").GetComponent<LevelImporter> (); } }
	public static CameraFollow Follow { get { return Camera.main.GetComponent<CameraFollow> (); } }
	public static MusicPlayer Music { get { return Camera.main.GetComponent<MusicPlayer> (); } }

	public static List<EnemyController> Enemies {
		get { return GameObject.FindGameObjectsWithTag ("Enemy").Select (enemy => enemy.GetComponent<EnemyController> ()).ToList (); }
	}

	// Clones one of the scene's prefabs to a place, as the importer does.
	public static GameObject Place (GameObject prefab, Vector3 at) {
		GameObject go = UnityEngine.Object.Instantiate (prefab);
		go.transform.position = at;
		return go;
	}

	public static List<GameObject> Named (string name) {
		return GameObject.FindGameObjectsWithTag ("Untagged").Where (go => go.name == name).ToList ();
	}

	public static List<GameObject> Under (string name) {
		Transform level = Level.transform;
		return Enumerable.Range (0, level.childCount).Select (i => level.GetChild (i).gameObject).Where (go => go.name == name).ToList ();
	}
}
