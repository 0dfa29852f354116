/*
 * Build creates everything the scripts reference, in an order their references force: prefabs
 * under an inactive holder, then the camera and level that the players' gauges and fields need,
 * then both players, their weapons, the sounds and a few fixed scene pieces. Each small helper
 * creates or adds one thing and returns it, so a caller can set a field or disable a collider in
 * the same line. SwingClip ties the sword's hit box to the weapon Animator's IsSwing flag.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part of the engine's scene: the objects, components and prefabs that the scripts
/// expect in their fields, with blank sprites and silent sounds. Prefabs sit under an inactive holder.
/// </summary>
public static class Scene {

	public static void Build () {
		GameObject prefabs = new GameObject ("Prefabs");
		// Children of an inactive object are inactive in hierarchy, so prefabs never run scripts,
		// take part in contacts or turn up in Find or tag searches; their clones come out active
		// and unparented.
		prefabs.SetActive (false);

		GameObject arrow = Make ("Arrow", prefabs.transform, 0f, 0f);
		Art (arrow, "arrow");
		Box (arrow, .5f, .1f, false);
		Body (arrow, 1f, 0f);
		arrow.AddComponent<ProjectileController> ();

		GameObject enemy = Make ("enemy", prefabs.transform, 0f, 0f);
		enemy.tag = "Enemy";
		Art (enemy, "enemy");
		Box (enemy, 1.2f, 2f, false);
		// With this mass and drag, each frame a force is multiplied by 100 and the speed is
		// divided by 1.9: a steady force of 1 adds 2 to the speed before damping, and a lone speed
		// of 1 falls to about 0.53 after one frame.
		Body (enemy, .01f, 45f);
		EnemyController enemyController = enemy.AddComponent<EnemyController> ();
		enemyController.Alive = true;
		enemyController.HP = 3;
		enemyController.ThisAnim = enemy.AddComponent<Animator> ();
		enemyController.thisHead = Art (Make ("head", enemy.transform, 0f, .8f), "enemyhead");

		GameObject coin = Make ("coin", prefabs.transform, 0f, 0f);
		coin.AddComponent<Coin> ();
		Art (coin, "coin");
		Box (coin, 1f, 1f, true);

		GameObject spawner = Make ("spawner", prefabs.transform, 0f, 0f);
		Art (spawner, "spawner");
		// Enemy points outside the spawner's own hierarchy, so a cloned spawner still points at
		// the enemy prefab rather than at a copy.
		spawner.AddComponent<SpawnerController> ().Enemy = enemy;

		GameObject ground = Make ("tile", prefabs.transform, 0f, 0f);
		Art (ground, "tile");
		// The engine's contact pass skips disabled boxes, so ground tiles touch nothing while this
		// box stays off.
		Box (ground, 2.56f, 1.26f, false).enabled = false;

		// The importer's gid switch fills these in order: arrow trap, floor spike trap, crack, slime.
		GameObject arrowTrap = Make ("arrowtrap", prefabs.transform, 0f, 0f);
		Art (arrowTrap, "arrowtrap");
		Trap (arrowTrap, "Arrow").Arrow = arrow;
		GameObject floorTrap = Make ("floortrap", prefabs.transform, 0f, 0f);
		Art (floorTrap, "floortrap");
		Box (floorTrap, 2.56f, 1.26f, true);
		GameObject spike = Make ("spike", floorTrap.transform, 0f, 0f);
		Art (spike, "spike").enabled = false;
		// The spike is a child of the floor trap, so cloning the trap copies it too, and the
		// clone's Spike is remapped to its own spike.
		Trap (floorTrap, "Spike").Spike = spike;
		GameObject crackTrap = Make ("cracktrap", prefabs.transform, 0f, 0f);
		Art (crackTrap, "crack");
		Box (crackTrap, 2.56f, 1.26f, true);
		TrapController crack = Trap (crackTrap, "Crack");
		crack.CrackStand = Blank ("crackstand");
		crack.CrackHole = Blank ("crackhole");
		GameObject slime = Make ("Slime", prefabs.transform, 0f, 0f);
		Art (slime, "slime");
		Box (slime, 2.56f, 1.26f, true);

		GameObject unstuck = Make ("unstuck", prefabs.transform, 0f, 0f);
		Art (unstuck, "unstuck");

		GameObject camera = Make ("Main Camera", null, 0f, 0f);
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3 (0f, 0f, -10f);
		camera.AddComponent<Camera> ();

		GameObject level = Make ("Level", null, 0f, 0f);
		LevelImporter importer = level.AddComponent<LevelImporter> ();
		importer.GroundTile = ground;
		importer.TrapTiles = new List<GameObject> { arrowTrap, floorTrap, crackTrap, slime };
		importer.SpawnTile = spawner;
		importer.EnemyTile = enemy;
		importer.CoinTile = coin;
		// Entry g-1 is named "tile" + g, so index 0 holds tile1 and index 87 holds tile88.
		importer.BaseTextures = Enumerable.Range (1, 88).Select (gid => Blank ("tile" + gid)).ToList ();
		importer.UnFilledSpikes = new List<GameObject> ();
		importer.SpikeDown = Blank ("spikedown");
		importer.SpikeUp = Blank ("spikeup");

		List<Sprite> moneyBags = Enumerable.Range (0, 11).Select (i => Blank ("moneybag" + i)).ToList ();
		PlayerMovement guy1 = Player ("guy1", 1, 6f, camera, level, arrow, unstuck, moneyBags);
		PlayerMovement guy2 = Player ("guy2", 2, 7.5f, camera, level, arrow, unstuck, moneyBags);
		guy1.OtherPlayer = guy2.gameObject;
		guy2.OtherPlayer = guy1.gameObject;
		importer.Player1 = guy1.gameObject;
		importer.Player2 = guy2.gameObject;

		// The sword sits one unit left of the weapon, which is itself under the half-scaled
		// player, so with guy1 at x 6 the sword lies at x 5; its hit box starts off.
		GameObject sword = Make ("Sword", guy1.Weapon.transform, -1f, 0f);
		Box (sword, 2f, 1f, true).enabled = false;
		WeaponController swordController = Weapon (guy1, "Sword");
		swordController.Sword = sword;
		// SwingClip reads this same Animator through GetComponent on the weapon object, so this is
		// the one whose IsSwing drives the sword's box.
		swordController.SwordSwing = guy1.Weapon.AddComponent<Animator> ();
		guy1.Weapon.AddComponent<SwingClip> ().Sword = sword;
		Weapon (guy2, "Bow");
		// Splashes start at zero scale, so their 4 by 4 trigger box has no area and the contact
		// pass ignores it while the scale stays zero; only player 1 gets them.
		guy1.ShieldSplash1 = Splash ("shieldeffectexp1", guy1);
		guy1.ShieldSplash2 = Splash ("shieldeffectexp2", guy1);

		CameraFollow follow = camera.AddComponent<CameraFollow> ();
		follow.LevelImporter = level;
		follow.Target1 = guy1.transform;
		follow.Target2 = guy2.transform;
		MusicPlayer music = camera.AddComponent<MusicPlayer> ();
		// On the engine's clock of 0.02 s a frame, a 20 s song reports isPlaying for 1000 frames
		// after Play, and a 0.3 s effect for 15.
		music.song1 = Sound (camera, "song1", 20f);
		music.song2 = Sound (camera, "song2", 20f);
		music.Swing = Sound (camera, "swing", .3f);
		music.Shoot = Sound (camera, "shoot", .3f);
		music.Hit = Sound (camera, "hit", .3f);
		music.Spikes = Sound (camera, "spikes", .3f);
		music.Arrow = Sound (camera, "arrow", .3f);
		music.Teleport = Sound (camera, "teleport", .3f);
		music.Shieldslam = Sound (camera, "shieldslam", .3f);
		music.Coin = Sound (camera, "coin", .3f);
		music.Goback = Sound (camera, "goback", .3f);
		// The first song plays on awake.
		music.song1.Play ();

		string[] potions = { "PurplePotion", "RedPotion", "YellowPotion" };
		for (int i = 0; i < potions.Length; i++) {
			GameObject potion = Make (potions [i], null, 10.24f + i * 2.56f, -2.48f);
			Art (potion, potions [i]);
			Box (potion, 1f, 1f, true);
			potion.AddComponent<Highlight> ();
		}

		// This clone has no parent, so it is not counted among the Level object's children.
		Object.Instantiate (spawner).transform.position = new Vector3 (80f, .04f, 0f);

		GameObject campfire = Make ("campfire", null, 2f, .04f);
		ParticleSprite particles = campfire.AddComponent<ParticleSprite> ();
		particles.thispart = campfire.AddComponent<ParticleSystem> ();
		campfire.AddComponent<Renderer> ();

		GameObject title = Make ("title", null, 10f, 4f);
		Art (title, "title");
		title.AddComponent<fadeout> ();
	}

	static PlayerMovement Player (string name, int number, float x, GameObject camera, GameObject level, GameObject arrow, GameObject unstuck, List<Sprite> moneyBags) {
		GameObject go = Make (name, null, x, .04f);
		// Half scale also halves the box in the contact pass: the 1.5 by 2.5 box gets half extents
		// of .375 by .625, and every child below inherits the scale.
		go.transform.localScale = new Vector3 (.5f, .5f, 1f);
		Art (go, name);
		Box (go, 1.5f, 2.5f, false);
		Body (go, .005f, 45f);
		PlayerMovement player = go.AddComponent<PlayerMovement> ();
		player.PlayerNumber = number;
		player.LevelImporter = level;
		player.Arrow = arrow;
		player.Unstuck = unstuck;
		player.BlurSprite = Blank ("blur");
		player.ThisAnim = go.AddComponent<Animator> ();
		player.ThisBody = Art (Make ("body", go.transform, 0f, 0f), name + "body");
		player.ThisHead = Art (Make ("head", go.transform, 0f, 1f), name + "head");
		player.ThisShield = Art (Make ("shield", go.transform, .5f, 0f), name + "shield");
		player.Weapon = Make ("weapon", go.transform, -1f, -.25f);
		player.ThisWeapon = Art (player.Weapon, name + "weapon");
		// The player's gauges sit on the camera, as a screen overlay would.
		float hud = number == 1 ? -8f : 4f;
		player.Glow1 = Art (Make (name + "glow1", camera.transform, hud, 4f), "glow");
		player.Glow2 = Art (Make (name + "glow2", camera.transform, hud + .5f, 4f), "glow");
		player.Glow3 = Art (Make (name + "glow3", camera.transform, hud + 1f, 4f), "glow");
		player.Heart1 = Art (Make (name + "heart1", camera.transform, hud, 3.5f), "heart");
		player.Heart2 = Art (Make (name + "heart2", camera.transform, hud + .5f, 3.5f), "heart");
		player.Heart3 = Art (Make (name + "heart3", camera.transform, hud + 1f, 3.5f), "heart");
		player.BackImg = Art (Make (name + "back", camera.transform, hud + 2f, 4f), "goback");
		player.MoneyBag = Art (Make (name + "moneybag", camera.transform, hud + 2f, 3.5f), "moneybag0");
		player.MoneyBags = moneyBags;
		return player;
	}

	static WeaponController Weapon (PlayerMovement player, string type) {
		WeaponController weapon = player.Weapon.AddComponent<WeaponController> ();
		weapon.WeaponType = type;
		return weapon;
	}

	static GameObject Splash (string name, PlayerMovement player) {
		GameObject splash = Make (name, player.transform, 0f, 0f);
		splash.transform.localScale = new Vector3 (0f, 0f, 1f);
		Art (splash, name);
		Box (splash, 4f, 4f, true);
		return splash;
	}

	static TrapController Trap (GameObject go, string style) {
		TrapController trap = go.AddComponent<TrapController> ();
		trap.TrapStyle = style;
		return trap;
	}

	static AudioSource Sound (GameObject go, string name, float length) {
		AudioSource source = go.AddComponent<AudioSource> ();
		source.clip = new AudioClip { name = name, length = length };
		return source;
	}

	/// <summary>
	/// The parent is set first because the parent setter keeps the world position; setting the
	/// local position afterwards makes x and y relative to the parent, or world coordinates when
	/// parent is null.
	/// </summary>
	static GameObject Make (string name, Transform parent, float x, float y) {
		GameObject go = new GameObject (name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3 (x, y, 0f);
		return go;
	}

	static SpriteRenderer Art (GameObject go, string sprite) {
		SpriteRenderer renderer = go.AddComponent<SpriteRenderer> ();
		renderer.sprite = Blank (sprite);
		return renderer;
	}

	static BoxCollider2D Box (GameObject go, float width, float height, bool trigger) {
		BoxCollider2D box = go.AddComponent<BoxCollider2D> ();
		box.size = new Vector2 (width, height);
		box.isTrigger = trigger;
		return box;
	}

	static void Body (GameObject go, float mass, float drag) {
		Rigidbody2D body = go.AddComponent<Rigidbody2D> ();
		body.mass = mass;
		body.drag = drag;
	}

	static Sprite Blank (string name) {
		return new Sprite { name = name };
	}
}

/// <summary>
/// Stands for the sword's swing animation clip, which the stand-in engine does not play: while the
/// weapon's Animator has IsSwing set, the sword's hit box is on.
/// </summary>
public class SwingClip : MonoBehaviour {

	public GameObject Sword;

	void Update () {
		// Update runs after the frame's contact pass, so a box switched on here first touches
		// things on the next Step; an IsSwing that was never set reads as false.
		if (GetComponent<Animator> ().GetBool ("IsSwing")) {
			Sword.GetComponent<BoxCollider2D> ().enabled = true;
		}
	}
}
