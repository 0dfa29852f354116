/*
 * Each test calls Game.Start and then drives the game through Game.Run, which takes a step count
 * and input strings such as "Horizontal=1" or "Fire12", and then checks positions, sprite names,
 * HP and hearts. Each Run call carries on from the state the previous one left, so the order of
 * calls inside a test sets what every assertion sees. Game.Place drops a copy of a level tile at a
 * point, Game.WalkTo brings a player to a spot, and Near measures offsets from a component's
 * position.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job in the game's list, in its order.
/// </summary>
public class JobTests {

	/// <summary>
	/// Adds the offsets to x and y and keeps z; for example, Near (two, 5f, 0f) is five units to
	/// the right of player two.
	/// </summary>
	static Vector3 Near (Component at, float dx, float dy) {
		return at.transform.position + new Vector3 (dx, dy, 0f);
	}

	[Fact]
	public void ShopIsBuiltFromShopMap () {
		Game.Start ();
		// Counts the tiles whose BoxCollider2D is enabled, so exactly two of the shop's tiles may
		// block movement.
		Assert.Equal (2, Game.Under ("tile(Clone)").Count (wall => wall.GetComponent<BoxCollider2D> ().enabled));
		// Shop gids 13, 12, 19 and 20 stand in columns 7 to 10 of the top row.
		string[] traps = { "cracktrap(Clone)", "Slime(Clone)", "floortrap(Clone)", "arrowtrap(Clone)" };
		// Matches traps by index: trap i must carry sprite "tile" + gids [i].
		int[] gids = { 13, 12, 19, 20 };
		for (int i = 0; i < traps.Length; i++) {
			GameObject trap = Assert.Single (Game.Under (traps [i]));
			// Column 7 + i at 2.56 per tile puts trap 0 at x 17.92 and trap 3 at x 25.6, compared
			// to three decimal places.
			Assert.Equal ((7 + i) * 2.56f, trap.transform.position.x, 3);
			Assert.Equal (2.56f, trap.transform.position.y, 3);
			Assert.Equal ("tile" + gids [i], trap.GetComponent<SpriteRenderer> ().sprite.name);
		}
		GameObject enemy = Assert.Single (Game.Under ("enemy(Clone)"));
		// Column 13 gives x 33.28, and the sorting order keeps the enemy drawn above the tiles.
		Assert.Equal (13 * 2.56f, enemy.transform.position.x, 3);
		Assert.Equal (20, enemy.GetComponent<SpriteRenderer> ().sortingOrder);
		Assert.Equal (3, Game.Under ("coin(Clone)").Count);
	}

	[Fact]
	public void SectionLoadsEachTimeTheCameraPassesTheNextMark () {
		Game.Start ();
		// Right after Start only the shop is loaded, so this count is the baseline that later
		// children are measured against.
		int shop = Game.Level.transform.childCount;
		while (Camera.main.transform.position.x + 10 <= 50) Game.Run (1, "Horizontal=1", "Horizontal2=1");
		// While camera x + 10 stays at or below 50, nothing is added. The single step after the
		// loop takes the camera past the mark.
		Assert.Equal (shop, Game.Level.transform.childCount);
		Game.Run (1, "Horizontal=1", "Horizontal2=1");
		Transform level = Game.Level.transform;
		Assert.True (level.childCount > shop);
		// Checks every child from index shop to the end, which is exactly the newly loaded
		// section.
		Assert.All (Enumerable.Range (shop, level.childCount - shop), i => Assert.InRange (level.GetChild (i).position.x, 53.7f, 107.5f));
	}

	[Fact]
	public void CameraFollowsThePlayersAndShakesOnHits () {
		Game.Start ();
		Transform camera = Camera.main.transform;
		Game.Run (150, "Horizontal=1", "Horizontal2=1", "Vertical=-1", "Vertical2=-1");
		PlayerMovement one = Game.Guy (1), two = Game.Guy (2);
		// After 150 steps of both players moving right and down, the camera must be ahead of their
		// midpoint.
		Assert.True (camera.position.x > (one.transform.position.x + two.transform.position.x) / 2);
		Assert.InRange (camera.position.y, -.5f, -.4f);
		float peak = 0f;
		// Over 400 steps of player one walking left, peak keeps the camera's furthest x. The
		// camera must then end between 4.5 and 5.05 behind that peak.
		for (int i = 0; i < 400; i++) {
			Game.Run (1, "Horizontal=-1");
			peak = Math.Max (peak, camera.position.x);
		}
		Assert.InRange (camera.position.x, peak - 5.05f, peak - 4.5f);
		// The 200 idle steps let the camera settle, so still is a resting height.
		Game.Run (200);
		float still = camera.position.y;
		// Hits player one with the spike tile. The next ten steps keep the largest vertical swing,
		// which must exceed .02.
		Game.Place (Game.Level.TrapTiles [1], one.transform.position);
		float shake = 0f;
		for (int i = 0; i < 10; i++) {
			Game.Run (1);
			shake = Math.Max (shake, Math.Abs (camera.position.y - still));
		}
		Assert.True (shake > .02f);
	}

	[Fact]
	public void PlayersMoveWithTheirAxesWithinSevenUnitsOfTheCamera () {
		Game.Start ();
		PlayerMovement one = Game.Guy (1), two = Game.Guy (2);
		// The idle steps come before x is read, so x is player two's resting position.
		Game.Run (10);
		float x = two.transform.position.x;
		// Player one gets only Horizontal and player two only Vertical2. Player two's x must not
		// change to two decimals, which shows each player reads only its own axes.
		Game.Run (100, "Horizontal=1", "Vertical2=-1");
		Assert.True (one.transform.position.x > 10f);
		// Facing right sets scale x to -.5, and five steps to the left flip it back to .5.
		Assert.Equal (-.5f, one.transform.localScale.x);
		Assert.True (two.transform.position.y < -5f);
		Assert.Equal (x, two.transform.position.x, 2);
		Game.Run (300, "Horizontal=1");
		// After a long walk right, player one stays between 6.5 and 7.2 units ahead of the camera.
		Assert.InRange (one.transform.position.x - Camera.main.transform.position.x, 6.5f, 7.2f);
		Game.Run (5, "Horizontal=-1");
		Assert.Equal (.5f, one.transform.localScale.x);
	}

	[Fact]
	public void SwordAndArrowsHurtEnemies () {
		Game.Start ();
		PlayerMovement one = Game.Guy (1), two = Game.Guy (2);
		Game.Run (10, "Horizontal2=1");
		Game.Run (1, "Fire12");
		// Single with IsPlayer picks player two's arrow, so arrows from the shop's arrow trap
		// don't count.
		GameObject arrow = Game.Named ("Arrow(Clone)").Single (shot => shot.GetComponent<ProjectileController> ().IsPlayer);
		float start = arrow.transform.position.x;
		Game.Run (45);
		Assert.True (arrow.transform.position.x > start + 10f);
		Game.Run (10);
		// Unity's overloaded == is true for a destroyed object, so this shows the arrow was
		// removed within 55 steps.
		Assert.True (arrow == null);

		// With an enemy five units ahead, each shot plus 35 steps costs one HP, giving 2, 1 and
		// then 0.
		EnemyController target = Game.Place (Game.Level.EnemyTile, Near (two, 5f, 0f)).GetComponent<EnemyController> ();
		for (int shot = 0; shot < 3; shot++) {
			Game.Run (1, "Fire12");
			Game.Run (35);
			Assert.Equal (2 - shot, target.HP);
		}
		Assert.False (target.Alive);
		Assert.True (target.ThisAnim.GetBool ("IsDead"));
		Assert.False (target.thisHead.enabled);

		// Multiplying by -3 puts the enemy in front: at scale -.5 the offset is +1.5, and at .5 it
		// is -1.5.
		EnemyController front = Game.Place (Game.Level.EnemyTile, Near (one, -3f * one.transform.localScale.x, 0f)).GetComponent<EnemyController> ();
		Game.Swing ();
		Assert.True (Game.Music.Swing.isPlaying);
		// One sword swing takes the enemy from 3 HP to 2.
		Assert.Equal (2, front.HP);
	}

	[Fact]
	public void ShieldStompSpendsAChargePushesEnemiesAndStopsArrows () {
		Game.Start ();
		PlayerMovement one = Game.Guy (1);
		// At the start the first two glows share one colour and the third differs, so the count of
		// lit glows can be read.
		Color lit = one.Glow1.color;
		Assert.Equal (lit, one.Glow2.color);
		Assert.NotEqual (lit, one.Glow3.color);
		// The arrow starts twelve units above player one and is turned to fall onto them.
		GameObject arrow = Game.Place (one.Arrow, Near (one, 0f, 12f));
		arrow.GetComponent<ProjectileController> ().Direction = "Down";
		Game.Run (1, "Fire2");
		// The extra step lets the stomp register before the animation flag and the dimmed second
		// glow are checked.
		Game.Run (1);
		Assert.True (one.ThisAnim.GetBool ("ShieldStomp"));
		Assert.NotEqual (lit, one.Glow2.color);
		Game.Run (45);
		Assert.True (arrow == null);
		// The arrow is gone and no heart was lost, so the stomp blocked it.
		Assert.Equal (3, Program.Hearts (one));

		Game.Run (10);
		// An enemy 1.6 units away must be pushed beyond 2.5 units within 20 steps, and that second
		// stomp darkens the first glow to grey.
		EnemyController enemy = Game.Place (Game.Level.EnemyTile, Near (one, -1.6f, 0f)).GetComponent<EnemyController> ();
		Game.Run (1, "Fire2");
		Game.Run (19);
		Assert.True (Vector2.Distance (enemy.transform.position, one.transform.position) > 2.5f);
		Assert.Equal (new Color (.2f, .2f, .2f), one.Glow1.color);
		// After 500 steps the first glow is lit again.
		Game.Run (500);
		Assert.Equal (lit, one.Glow1.color);
	}

	[Fact]
	public void TeleportSpendsAChargeHidesPlayerTwoAndBoostsTheMove () {
		Game.Start ();
		PlayerMovement two = Game.Guy (2);
		Game.Run (10, "Horizontal2=1");
		// The idle steps let the move settle, so x is a resting position.
		Game.Run (100);
		float x = two.transform.position.x;
		// The collider is disabled and the sound starts on the same step as the button press.
		Game.Run (1, "Fire22");
		Assert.False (two.GetComponent<BoxCollider2D> ().enabled);
		Assert.True (Game.Music.Teleport.isPlaying);
		Game.Run (5);
		// Five steps in, the sprite is the blur and the head is hidden. Twelve steps later both
		// are back and x has moved more than 4 units.
		Assert.Equal ("blur", two.GetComponent<SpriteRenderer> ().sprite.name);
		Assert.False (two.ThisHead.enabled);
		Game.Run (12);
		Assert.Equal ("guy2", two.GetComponent<SpriteRenderer> ().sprite.name);
		Assert.True (two.ThisHead.enabled);
		Assert.True (two.transform.position.x > x + 4f);
		Game.Run (1);
		Assert.True (two.GetComponent<BoxCollider2D> ().enabled);
		// The first glow keeps its orange while the second doesn't, which shows one charge was
		// spent.
		Assert.Equal (two.Glow1.color, new Color (1f, .62f, 0f));
		Assert.NotEqual (two.Glow2.color, new Color (1f, .62f, 0f));
	}

	[Fact]
	public void HoldingUnstuckForThreeSecondsMovesPlayerOneOntoPlayerTwo () {
		Game.Start ();
		PlayerMovement one = Game.Guy (1), two = Game.Guy (2);
		Game.WalkTo (2, 7.5f, -3f);
		// At 140 steps of holding, the unstuck marker exists but player one hasn't moved. Twenty
		// more steps put player one within .1 of player two.
		Game.Run (140, "Fire4");
		Assert.NotNull (GameObject.Find ("unstuck(Clone)"));
		Assert.True (Vector2.Distance (one.transform.position, two.transform.position) > 2f);
		Game.Run (20, "Fire4");
		Assert.True (Vector2.Distance (one.transform.position, two.transform.position) < .1f);
	}

	[Fact]
	public void GoingHomeTurnsTheCameraRevivesEnemiesAndRebuildsTheShop () {
		Game.Start ();
		// With this seed one of the two sections has a floor spike.
		UnityEngine.Random.InitState (4);
		while (Camera.main.transform.position.x + 10 <= 100) Game.Run (1, "Horizontal=1", "Horizontal2=1");
		Game.Run (1);
		Game.Run (1, "Fire3");
		Game.Run (50);
		// The two go-back presses are 51 steps apart, and that turns the camera left.
		Game.Run (1, "Fire32");
		Assert.Equal ("Left", Game.Follow.Direction);
		Assert.NotEmpty (Game.Level.UnFilledSpikes);
		// Two sections are loaded, so revived enemies get one HP each.
		Assert.All (Game.Enemies, enemy => {
			Assert.True (enemy.Alive);
			Assert.Equal (1, enemy.HP);
		});
		PlayerMovement one = Game.Guy (1), two = Game.Guy (2);
		while (one.transform.position.x >= 20 || two.transform.position.x >= 20) Game.Run (1, "Horizontal=-1", "Horizontal2=-1");
		// Only the shop's 11 children remain, with its single enemy.
		Assert.Equal (11, Game.Level.transform.childCount);
		// The sections' floor spikes went with them; the button must find none of them left.
		Assert.Empty (Game.Level.UnFilledSpikes);
		Assert.Single (Game.Under ("enemy(Clone)"));
		while (one.transform.position.x >= 5) Game.Run (1, "Horizontal=-1", "Horizontal2=-1");
		Assert.Equal ("Right", Game.Follow.Direction);
	}

	[Fact]
	public void CoinsArePickedUpCountedAndShownByTheMoneyBag () {
		Game.Start ();
		PlayerMovement one = Game.Guy (1);
		// Both bags start at moneybag4. Picking up all three shop coins moves only player one's
		// bag to moneybag5.
		Assert.Equal ("moneybag4", one.MoneyBag.sprite.name);
		Game.WalkTo (1, 15.36f, 2.56f);
		Assert.Empty (Game.Under ("coin(Clone)"));
		Assert.Equal ("moneybag5", one.MoneyBag.sprite.name);
		Assert.Equal ("moneybag4", Game.Guy (2).MoneyBag.sprite.name);
	}

	[Fact]
	public void PotionsAreHighlightedAndBoughtWithTheAttackButton () {
		Game.Start ();
		PlayerMovement one = Game.Guy (1), two = Game.Guy (2);
		// The spike tile costs player two one heart, and buying at x 12.8 with Fire12 brings it
		// back to three.
		Game.Place (Game.Level.TrapTiles [1], two.transform.position);
		Game.Run (1);
		Assert.Equal (2, Program.Hearts (two));
		Game.WalkTo (2, 12.8f, -2.48f);
		Game.Run (1, "Fire12");
		Assert.Equal (3, Program.Hearts (two));

		// Standing at the purple potion highlights it white. Holding Fire1 buys it, which raises
		// Damage to 2 and drops the bag to moneybag1.
		Game.WalkTo (1, 10.24f, -2.48f);
		Assert.Equal (Color.white, GameObject.Find ("PurplePotion").GetComponent<SpriteRenderer> ().color);
		Game.Run (5, "Fire1");
		Assert.Equal (2, one.Damage);
		Assert.Equal ("moneybag1", one.MoneyBag.sprite.name);
		EnemyController enemy = Game.Place (Game.Level.EnemyTile, Near (one, -3f * one.transform.localScale.x, 0f)).GetComponent<EnemyController> ();
		Game.Swing ();
		// With Damage 2, one swing takes the enemy from 3 HP to 1.
		Assert.Equal (1, enemy.HP);
	}

	[Fact]
	public void HeartsShowHpAndAFallenPlayerRevivesInTheShop () {
		Game.Start ();
		PlayerMovement one = Game.Guy (1);
		GameObject spikes = Game.Level.TrapTiles [1];
		Game.WalkTo (2, 20f, -4f);
		Game.WalkTo (1, 22f, .04f);
		Game.Place (spikes, one.transform.position);
		// One step after the first spike, one heart is gone and the third heart turns black.
		Game.Run (1);
		Assert.Equal (2, Program.Hearts (one));
		Assert.Equal (Color.black, one.Heart3.color);
		Game.Place (spikes, one.transform.position);
		Game.Place (spikes, one.transform.position);
		// Two more spikes end player one's life, which leaves zero hearts, a body at .3 alpha and
		// no collider.
		Game.Run (2);
		Assert.False (one.Living);
		Assert.Equal (0, Program.Hearts (one));
		Assert.Equal (.3f, one.ThisBody.color.a, 3);
		Assert.False (one.GetComponent<BoxCollider2D> ().enabled);
		// Walking back to x 14 revives player one with a single heart.
		Game.WalkTo (1, 14f, .04f);
		Assert.True (one.Living);
		Assert.Equal (1, Program.Hearts (one));
		Assert.True (one.GetComponent<BoxCollider2D> ().enabled);
	}

	[Fact]
	public void EnemiesChaseTheNearestPlayerSwingAndHurt () {
		Game.Start ();
		PlayerMovement one = Game.Guy (1);
		EnemyController near = Game.Place (Game.Level.EnemyTile, Near (one, -5f, 0f)).GetComponent<EnemyController> ();
		EnemyController far = Game.Place (Game.Level.EnemyTile, Near (one, -11f, 0f)).GetComponent<EnemyController> ();
		// Steps up to 200 times, stopping as soon as player one loses a heart.
		for (int i = 0; i < 200 && Program.Hearts (one) == 3; i++) Game.Run (1);
		Assert.Equal (2, Program.Hearts (one));
		Assert.True (near.ThisAnim.GetBool ("Swing"));
		Assert.True (Game.Music.Hit.isPlaying);
		// The enemy placed eleven units away is checked to stand at x -5.
		Assert.Equal (-5f, far.transform.position.x, 3);
	}

	[Fact]
	public void SpawnerSendsAnEnemyEveryThreeSecondsOnceAPlayerIsNear () {
		Game.Start ();
		PlayerMovement one = Game.Guy (1);
		// Spawners are placed 8 and 20 units to the left of player one.
		Game.Place (Game.Level.SpawnTile, Near (one, -8f, 0f));
		Game.Place (Game.Level.SpawnTile, Near (one, -20f, 0f));
		Game.Run (1);
		Assert.Equal (2, Game.Enemies.Count);
		// The count stays at 2 through step 150 and reaches 3 by step 152.
		Game.Run (149);
		Assert.Equal (2, Game.Enemies.Count);
		Game.Run (2);
		Assert.Equal (3, Game.Enemies.Count);
	}

	[Fact]
	public void TrapsShootHurtCrackSlideAndRaiseFloorSpikes () {
		Game.Start ();
		PlayerMovement one = Game.Guy (1), two = Game.Guy (2);
		LevelImporter level = Game.Level;
		Game.Run (1);
		GameObject arrow = GameObject.Find ("Arrow(Clone)");
		Game.Run (10);
		// After 10 steps the trap arrow is at x 25.6, which is the arrow trap's column, and it has
		// dropped below y -.4.
		Assert.Equal (10 * 2.56f, arrow.transform.position.x, 3);
		Assert.True (arrow.transform.position.y < -.4f);
		Game.Run (60);
		Assert.True (arrow == null);
		Assert.Null (GameObject.Find ("Arrow(Clone)"));
		// The arrow is destroyed within 60 steps, and a new one appears within 35 more.
		Game.Run (35);
		Assert.NotNull (GameObject.Find ("Arrow(Clone)"));

		GameObject spikes = Game.Place (level.TrapTiles [1], one.transform.position);
		Game.Run (1);
		Assert.Equal (2, Program.Hearts (one));
		// The spikes' child sprite shows on the hit and is hidden 26 steps later.
		Assert.True (spikes.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled);
		Game.Run (26);
		Assert.False (spikes.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled);

		GameObject crack = Game.Place (level.TrapTiles [2], two.transform.position);
		Game.Run (1);
		// The crack stands while player two is on it and becomes a solid hole once player two
		// walks off to y -3.
		Assert.Equal ("crackstand", crack.GetComponent<SpriteRenderer> ().sprite.name);
		Game.WalkTo (2, two.transform.position.x, -3f);
		Assert.Equal ("crackhole", crack.GetComponent<SpriteRenderer> ().sprite.name);
		Assert.False (crack.GetComponent<BoxCollider2D> ().isTrigger);

		Game.Place (level.TrapTiles [3], two.transform.position);
		Game.Run (1);
		// On the slime, drag is 0, so player two keeps sliding more than .1 in ten steps without
		// input.
		Assert.Equal (0f, two.rigidbody2D.drag);
		Game.Run (30, "Horizontal2=1");
		float x = two.transform.position.x;
		Game.Run (10);
		Assert.True (two.transform.position.x > x + .1f);
		Game.Run (100, "Horizontal2=1");
		Game.Run (15);
		// Once player two has walked off, drag is back at 45.
		Assert.Equal (45f, two.rigidbody2D.drag);

		// A button and a floor spike, made from the ground tile as the importer makes them for gids 28 and 87.
		GameObject button = Game.Place (level.GroundTile, Near (one, 0f, -3f));
		// The names and trigger settings make these ground copies act as a button and a floor
		// spike.
		button.name = "button";
		button.GetComponent<BoxCollider2D> ().isTrigger = true;
		button.GetComponent<BoxCollider2D> ().enabled = true;
		GameObject floor = Game.Place (level.GroundTile, two.transform.position);
		floor.name = "floortrap(Clone)";
		floor.GetComponent<BoxCollider2D> ().isTrigger = true;
		// Listing the spike lets the button raise it.
		level.UnFilledSpikes.Add (floor);
		int hearts = Program.Hearts (two);
		// Stepping onto the button raises the spike under player two, which costs one heart. After
		// 100 steps the spike is down again.
		Game.WalkTo (1, one.transform.position.x, -3f);
		Assert.True (floor.GetComponent<BoxCollider2D> ().enabled);
		Assert.Equal ("spikeup", floor.GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal (hearts - 1, Program.Hearts (two));
		Game.Run (100);
		Assert.False (floor.GetComponent<BoxCollider2D> ().enabled);
		Assert.Equal ("spikedown", floor.GetComponent<SpriteRenderer> ().sprite.name);
	}

	[Fact]
	public void MusicAlternatesItsSongsAndEffectsPlayWithAPitchChange () {
		Game.Start ();
		MusicPlayer music = Game.Music;
		// The songs swap every 1000 steps: song1, then song2, then song1.
		Assert.True (music.song1.isPlaying);
		Game.Run (1000);
		Assert.True (music.song2.isPlaying);
		Assert.False (music.song1.isPlaying);
		Game.Run (1000);
		Assert.True (music.song1.isPlaying);
		Game.Run (1, "Fire3");
		Assert.True (music.Goback.isPlaying);
		// The go-back effect plays at a pitch near 1, but never exactly 1.
		Assert.InRange (music.Goback.pitch, .98f, 1.02f);
		Assert.NotEqual (1f, music.Goback.pitch);
	}

	[Fact]
	public void EffectsFadeDrawParticlesAboveAndDimHighlights () {
		Game.Start ();
		Game.Run (99);
		// After 99 steps the title's alpha is .8, and the campfire's sorting order is 50.
		Assert.Equal (.8f, GameObject.Find ("title").GetComponent<SpriteRenderer> ().color.a, 3);
		Assert.Equal (50, GameObject.Find ("campfire").GetComponent<Renderer> ().sortingOrder);
		SpriteRenderer potion = GameObject.Find ("PurplePotion").GetComponent<SpriteRenderer> ();
		Game.WalkTo (1, 10.24f, -2.48f);
		Assert.Equal (Color.white, potion.color);
		while (Game.Guy (1).transform.position.y < -2.48f + 1.125f) Game.Run (1, "Vertical=1");
		Game.Run (3);
		Assert.Equal (Color.white, potion.color);
		// The potion stays white for three steps after the player leaves and is grey at .6 three
		// steps later.
		Game.Run (3);
		Assert.Equal (new Color (.6f, .6f, .6f), potion.color);
	}

	[Fact]
	public void CoinMarksTheCoinObject () {
		Game.Start ();
		// All three shop coins carry the Coin component.
		Assert.Equal (3, Game.Under ("coin(Clone)").Count (coin => coin.GetComponent<Coin> () != null));
	}
}
