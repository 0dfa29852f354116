using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on: prices, section content, going back, unstuck and teleport charges.
/// </summary>
public class RuleTests {

	[Fact]
	public void PotionPriceIsAFlat89FromAThirdOf89ElseTwoThirdsAndNeedsOverHalfTheMostCoinsHeld () {
		Game.Start ();
		PlayerMovement two = Game.Guy (2);
		for (int i = 0; i < 262; i++) Game.Place (Game.Level.CoinTile, two.transform.position);
		Game.Run (1);
		Game.WalkTo (2, 15.36f, -2.48f);
		// 267 coins: a third is 89, so the price is 89.
		Game.Run (1, "Fire12");
		Assert.Equal (2, two.Speed);
		Assert.Equal ("moneybag10", two.MoneyBag.sprite.name);
		// 178 coins: over half of 267, and a third is below 89, so 59 are left.
		Game.Run (1, "Fire12");
		Assert.Equal (3, two.Speed);
		Assert.Equal ("moneybag9", two.MoneyBag.sprite.name);
		// Nothing is bought at half of the 267 once held, and something is just over it.
		for (int i = 0; i < 74; i++) Game.Place (Game.Level.CoinTile, two.transform.position);
		Game.Run (1);
		Game.Run (5, "Fire12");
		Assert.Equal (3, two.Speed);
		Game.Place (Game.Level.CoinTile, two.transform.position);
		Game.Run (1);
		Game.Run (1, "Fire12");
		Assert.Equal (4, two.Speed);
	}

	[Fact]
	public void SectionsPlaceEachGidAndGiveEnemiesHpFromTheirSlot () {
		Game.Start ();
		LevelImporter importer = Game.Level;
		Transform level = importer.transform;
		var sections = new List<List<GameObject>> ();
		int seen = level.childCount;
		// With this seed the first four sections are a hard, a medium, an easy and a loot one.
		Random.InitState (12);
		while (sections.Count < 4) {
			Game.Run (1, "Horizontal=1", "Horizontal2=1");
			if (level.childCount > seen) sections.Add (Enumerable.Range (seen, level.childCount - seen).Select (i => level.GetChild (i).gameObject).ToList ());
			seen = level.childCount;
		}
		// Enemies keep the prefab's 3 HP below slot 4, where they get slot / 2; fallen ones have none.
		for (int slot = 1; slot <= 4; slot++) {
			foreach (EnemyController enemy in sections [slot - 1].Select (go => go.GetComponent<EnemyController> ()).Where (enemy => enemy != null)) {
				Assert.Equal (enemy.Alive ? (slot < 4 ? 3 : 2) : 0, enemy.HP);
			}
		}
		List<GameObject> all = sections.SelectMany (section => section).ToList ();
		IEnumerable<string> Sprites (string name) {
			return all.Where (go => go.name == name).Select (go => go.GetComponent<SpriteRenderer> ().sprite.name).Distinct ().OrderBy (sprite => sprite);
		}
		Assert.Equal (new[] { "tile88" }, Sprites ("arrowtrap(Clone)"));
		Assert.Equal (new[] { "tile77", "tile87" }, Sprites ("floortrap(Clone)"));
		Assert.Equal (new[] { "tile26" }, Sprites ("cracktrap(Clone)"));
		Assert.Equal (new[] { "tile35" }, Sprites ("Slime(Clone)"));
		Assert.NotEmpty (importer.UnFilledSpikes);
		Assert.All (importer.UnFilledSpikes, spike => {
			Assert.Equal ("floortrap(Clone)", spike.name);
			Assert.True (spike.GetComponent<BoxCollider2D> ().isTrigger);
			Assert.False (spike.GetComponent<BoxCollider2D> ().enabled);
		});
		BoxCollider2D button = Assert.Single (all, go => go.name == "button").GetComponent<BoxCollider2D> ();
		Assert.True (button.isTrigger && button.enabled);
		Assert.Equal (.8f, button.size.y);
		// Background tiles (layer 0) have no collider; walls (layers 1 and 2) do.
		List<GameObject> tiles = all.Where (go => go.name == "tile(Clone)").ToList ();
		Assert.Contains (tiles, tile => tile.GetComponent<SpriteRenderer> ().sortingOrder == 0);
		Assert.Contains (tiles, tile => tile.GetComponent<SpriteRenderer> ().sortingOrder == 2);
		Assert.All (tiles, tile => Assert.Equal (tile.GetComponent<SpriteRenderer> ().sortingOrder > 0, tile.GetComponent<BoxCollider2D> ().enabled));
	}

	[Fact]
	public void GoingBackNeedsBothPlayersWithinTwoSeconds () {
		Game.Start ();
		PlayerMovement one = Game.Guy (1);
		Game.Run (1, "Fire3");
		Game.Run (1);
		Assert.True (one.BackImg.enabled);
		Game.Run (100);
		Assert.False (one.BackImg.enabled);
		Game.Run (1, "Fire32");
		Assert.Equal ("Right", Game.Follow.Direction);
		Game.Run (50);
		Game.Run (1, "Fire3");
		Assert.Equal ("Left", Game.Follow.Direction);
	}

	[Fact]
	public void LettingGoOfUnstuckEarlyCancelsIt () {
		Game.Start ();
		PlayerMovement one = Game.Guy (1), two = Game.Guy (2);
		Game.WalkTo (2, 7.5f, -3f);
		Game.Run (100, "Fire4");
		Game.Run (100);
		Assert.True (GameObject.Find ("unstuck(Clone)") == null);
		Assert.True (Vector2.Distance (one.transform.position, two.transform.position) > 2f);
		float x = one.transform.position.x;
		Game.Run (20, "Horizontal=-1");
		Assert.True (one.transform.position.x < x - 1f);
	}

	[Fact]
	public void TeleportNeedsAMagicCharge () {
		Game.Start ();
		BoxCollider2D body = Game.Guy (2).GetComponent<BoxCollider2D> ();
		for (int charge = 0; charge < 3; charge++) {
			Game.Run (1, "Fire22");
			Assert.False (body.enabled);
			Game.Run (20);
		}
		Game.Run (1, "Fire22");
		Assert.True (body.enabled);
	}
}
