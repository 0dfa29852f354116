/*
 * Builds tile-based levels from Tiled .tmx XML maps. Each map's layers are read into a
 * column/row/layer array of tile ids, then turned into prefab instances parented under this
 * object. Start builds the shop map at the origin. LoadLevel adds a randomly chosen map further
 * right, at an offset set by LevelPos. Update rebuilds the shop once both players are back left of
 * x 20, provided a level has loaded since the last reset. Floor spikes made by LoadLevel are kept
 * in UnFilledSpikes; ActivateTraps raises them and Update lowers them two seconds later.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using System.Xml;
using System;

public class LevelImporter : MonoBehaviour {

	public GameObject GroundTile;
	/// <summary>
	/// Indexed 0 to 3 by the trap branches below, so the list needs at least four prefabs.
	/// </summary>
	public List<GameObject> TrapTiles;
	public GameObject SpawnTile;
	public GameObject EnemyTile;
	public GameObject CoinTile;
	/// <summary>
	/// Indexed by tile id minus one, so tile id 1 uses element 0; the list must hold as many
	/// sprites as the largest id used in any map.
	/// </summary>
	public List<Sprite> BaseTextures;
	/// <summary>
	/// Counts builds since the last shop reset: Start and LoadLevel each add one, and Update only
	/// resets to the shop while the count is above 1.
	/// </summary>
	int levelsloaded = 0;
	public GameObject Player1;
	public GameObject Player2;
	/// <summary>
	/// Floor spike tiles made by LoadLevel from id 87 on the trap layer; ActivateTraps and Update
	/// switch their collider and sprite together.
	/// </summary>
	public List<GameObject> UnFilledSpikes;

	/// <summary>
	/// Real-time deadline, in seconds since startup, at which Update lowers the spikes; it is
	/// parked a very large offset ahead when no lowering is pending.
	/// </summary>
	private float TrapsActivate = 0;
	public Sprite SpikeDown;
	public Sprite SpikeUp;
	// Use this for initialization
	void Start () {
		// Parks the spike-lowering deadline far ahead, so Update leaves the spikes alone until
		// ActivateTraps sets a real deadline.
		TrapsActivate = Time.realtimeSinceStartup + 13242134f;
		levelsloaded++;
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.Load(Application.dataPath+"//StreamingAssets//Shop.tmx");

		// Indexed [column, row, layer]. The parse below fills columns 0 to 20, with rows counting
		// down from 7 and one layer slot per layer element. Cells left unset stay 0, which the
		// build loop treats as empty.
		int[,,] levelTiles = new int[25,10,10];
		int column = 0;
		int row = 7;
		int Layer = 0;
		
		// The grandchildren of each layer element are read in order as tiles, and every 21 tiles
		// complete one row. A 21-by-8 map therefore fills rows 7 down to 0; for example, the 22nd
		// tile lands at column 0, row 6.
		foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes) {//xml start
			if(node.Name == "layer"){
				Debug.Log(node.Attributes["name"].Value);
				foreach(XmlNode nodedata in node.ChildNodes){
					
					foreach(XmlNode cord in nodedata.ChildNodes){

						levelTiles[column,row,Layer] = int.Parse(cord.Attributes["gid"].Value);
						column++;
						if(column == 21){
							row--;
							column = 0;
						}
					}
				}
				// The next layer starts again at the top-left cell, so every layer's tiles are
				// laid out the same way.
				Layer++;
				row=7;
				column=0;
			}
		}//xml stop

		// Builds layers 0 to 5 only, over 21 columns and rows 0 to 7; the layer index decides what
		// kind of object a nonzero tile becomes.
		for(int j=0;j<6;j++){
			for(int i=0;i<21;i++){
				for(int k=0;k<8;k++){
					
					// Id 0 means an empty cell and creates nothing.
					if (levelTiles[i,k,j] != 0) {

						// Layer 0 tiles are ground with sorting order 0 and no collider change.
						// Layers 1 and 2 also enable the BoxCollider2D.
						if(j == 0){//groundtiletoggle
							GameObject gt = Instantiate(GroundTile);
							gt.GetComponent<SpriteRenderer>().sprite = BaseTextures[levelTiles[i,k,j]-1];
							// Each cell is 2.56 units wide and 1.26 units tall. Row 7 sits at y
							// 2.56 and each lower row is 1.26 lower, so row 0 is at y -6.26;
							// column 3 gives x 7.68.
							gt.transform.localPosition = new Vector2(i*2.56f,2.56f+((7-k)*-1.26f));
							// Setting the parent keeps the world position set above, and being a
							// child is what lets Update destroy the tile on a reset.
							gt.transform.parent = this.transform;
							gt.GetComponent<SpriteRenderer>().sortingOrder = j;
						}
						if(j == 1){//groundtiletoggle
							GameObject gt = Instantiate(GroundTile);
							gt.GetComponent<SpriteRenderer>().sprite = BaseTextures[levelTiles[i,k,j]-1];
							gt.transform.localPosition = new Vector2(i*2.56f,2.56f+((7-k)*-1.26f));
							gt.transform.parent = this.transform;
							gt.GetComponent<SpriteRenderer>().sortingOrder = j;
							gt.GetComponent<BoxCollider2D>().enabled = true;
						}
						if(j == 2){//groundtiletoggle
							GameObject gt = Instantiate(GroundTile);
							gt.GetComponent<SpriteRenderer>().sprite = BaseTextures[levelTiles[i,k,j]-1];
							gt.transform.localPosition = new Vector2(i*2.56f,2.56f+((7-k)*-1.26f));
							gt.transform.parent = this.transform;
							gt.GetComponent<SpriteRenderer>().sortingOrder = j;
							gt.GetComponent<BoxCollider2D>().enabled = true;
						}
						// In the shop map only trap ids 20, 19, 13 and 12 create traps, mapped to
						// TrapTiles 0 to 3; any other id on this layer creates nothing.
						if(j == 3){//traptiletoggle
							switch(levelTiles[i,k,j]){
							case 20:
								GameObject td = Instantiate(TrapTiles[0]);
								td.GetComponent<SpriteRenderer>().sprite = BaseTextures[levelTiles[i,k,j]-1];
								td.transform.localPosition = new Vector2(i*2.56f,2.56f+((7-k)*-1.26f));
								td.transform.parent = this.transform;
								break;
							case 19:
								GameObject tu = Instantiate(TrapTiles[1]);
								tu.GetComponent<SpriteRenderer>().sprite = BaseTextures[levelTiles[i,k,j]-1];
								tu.transform.localPosition = new Vector2(i*2.56f,2.56f+((7-k)*-1.26f));
								tu.transform.parent = this.transform;
								break;
							case 13:
								GameObject tr = Instantiate(TrapTiles[2]);
								tr.GetComponent<SpriteRenderer>().sprite = BaseTextures[levelTiles[i,k,j]-1];
								tr.transform.localPosition = new Vector2(i*2.56f,2.56f+((7-k)*-1.26f));
								tr.transform.parent = this.transform;
								break;
							case 12:
								GameObject tl = Instantiate(TrapTiles[3]);
								tl.GetComponent<SpriteRenderer>().sprite = BaseTextures[levelTiles[i,k,j]-1];
								tl.transform.localPosition = new Vector2(i*2.56f,2.56f+((7-k)*-1.26f));
								tl.transform.parent = this.transform;
								break;

							}
						}
						// Only id 27 creates an enemy here. Enemies use sorting order 20, so they
						// draw above ground and coin tiles, which use orders 0 to 5.
						if(j == 4){//npctile
							if(levelTiles[i,k,j] == 27){
								GameObject npct = Instantiate(EnemyTile);
								npct.transform.localPosition = new Vector2(i*2.56f,2.56f+((7-k)*-1.26f));
								npct.transform.parent = this.transform;
								npct.GetComponent<SpriteRenderer>().sortingOrder = 20;
								npct.GetComponent<BoxCollider2D>().enabled = true;
							}
						}
						// Any nonzero id on layer 5 becomes a coin, and the coin prefab keeps its
						// own sprite.
						if(j == 5){//cointile
							GameObject ct = Instantiate(CoinTile);
							ct.transform.localPosition = new Vector2(i*2.56f,2.56f+((7-k)*-1.26f));
							ct.transform.parent = this.transform;
							ct.GetComponent<SpriteRenderer>().sortingOrder = j;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Builds one randomly chosen map in the horizontal slot given by LevelPos. LevelPos also
	/// scales enemy HP, and every object is shifted right by 21 columns of 2.56 units per slot.
	/// </summary>
	public void LoadLevel(int LevelPos){
		levelsloaded++;
		XmlDocument xmlDoc = new XmlDocument();
		int number = UnityEngine.Random.Range(0,10+(LevelPos/2));
		if(number>8){
			number = UnityEngine.Random.Range(27,33);
		}
		if(number<9 && number >6){
			number = UnityEngine.Random.Range(18,27);
		}
		if(number<7 && number >3){
			number = UnityEngine.Random.Range(9,18);
		}
		if(number < 4){
			number = UnityEngine.Random.Range(0,9);
		}
		// The file index comes from this line. The integer Random.Range excludes its upper bound,
		// so it yields 0 to 42, and each value picks one map file in the switch below.
		number = UnityEngine.Random.Range(0,43);
		switch(number){
		case 0:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//easy1.tmx");	
			break;
		case 1:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//easy2.tmx");	
			break;
		case 2:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//easy3.tmx");	
			break;
		case 3:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//easy4.tmx");	
			break;
		case 4:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//easy5.tmx");	
			break;
		case 5:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//easy6.tmx");	
			break;
		case 6:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//easy7.tmx");	
			break;
		case 7:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//easy8.tmx");	
			break;
		case 8:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//easy9.tmx");	
			break;
		case 9:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//Easy10.tmx");	
			break;
		case 10:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//Easy11.tmx");	
			break;
		case 11:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//Easy12.tmx");	
			break;
		case 12:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//Easy13.tmx");	
			break;
		case 13:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//Easy14.tmx");	
			break;
		case 14:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//Easy15.tmx");	
			break;
			
		case 15:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//medium1.tmx");	
			break;
		case 16:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//medium2.tmx");	
			break;
		case 17:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//medium3.tmx");	
			break;
		case 18:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//medium4.tmx");	
			break;
		case 19:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//medium5.tmx");	
			break;
		case 20:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//medium6.tmx");	
			break;
		case 21:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//medium7.tmx");	
			break;
		case 22:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//medium8.tmx");	
			break;
		case 23:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//medium9.tmx");	
			break;
		case 24:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//medium10.tmx");	
			break;
		case 25:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//medium11.tmx");	
			break;
		case 26:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//medium12.tmx");	
			break;
		case 27:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//medium13.tmx");	
			break;
			
		case 28:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//loot1.tmx");	
			break;
		case 29:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//loot2.tmx");	
			break;
		case 30:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//loot3.tmx");	
			break;
		case 31:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//loot4.tmx");	
			break;
		case 32:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//loot5.tmx");	
			break;
		case 33:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//loot6.tmx");	
			break;
		case 34:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//loot7.tmx");	
			break;
		case 35:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//loot8.tmx");	
			break;
		case 36:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//loot9.tmx");	
			break;

		case 37:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//hard1.tmx");	
			break;
		case 38:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//hard2.tmx");	
			break;
		case 39:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//hard3.tmx");	
			break;
		case 40:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//hard4.tmx");	
			break;
		case 41:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//hard5.tmx");	
			break;
		case 42:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//hard6.tmx");
			break;
		case 43:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//Hard7.tmx");
			break;
		case 44:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//Hard8.tmx");
			break;
		case 45:
			xmlDoc.Load(Application.dataPath+"//StreamingAssets//Hard9.tmx");
			break;
			
		}
		
		// Parsed the same way as in Start: 21 tiles per row, rows counting down from 7, and one
		// array layer per layer element.
		int[,,] levelTiles = new int[25,10,10];
		int lvlTCol = 0;
		int lvlTRow = 7;
		int lvlTLayer = 0;
		foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes) {//xml start
			if(node.Name == "layer"){
				Debug.Log(node.Attributes["name"].Value);
				foreach(XmlNode nodedata in node.ChildNodes){
					
					foreach(XmlNode cord in nodedata.ChildNodes){
						
						levelTiles[lvlTCol,lvlTRow,lvlTLayer] = int.Parse(cord.Attributes["gid"].Value);
						lvlTCol++;
						if(lvlTCol == 21){
							lvlTRow--;
							lvlTCol = 0;
						}
					}
				}
				lvlTLayer++;
				lvlTRow=7;
				lvlTCol=0;
			}
		}//xml stop
		
		// Horizontal offset for this slot: one map spans 21 columns of 2.56 units, so LevelPos 2
		// starts at x 107.52.
		float posi = LevelPos*21*2.56f;
		for(int j=0;j<6;j++){
			for(int i=0;i<21;i++){
				for(int k=0;k<8;k++){
					if (levelTiles[i,k,j] != 0) {
						if(j == 0){//groundtiletoggle
							if(levelTiles[i,k,j]-1 == 21 || levelTiles[i,k,j]-1 == 22 || levelTiles[i,k,j]-1 == 23
							   || levelTiles[i,k,j]-1 == 24 || levelTiles[i,k,j]-1 == 25 || levelTiles[i,k,j]-1 == 26 || levelTiles[i,k,j]-1 == 27 ){
								GameObject gt = Instantiate(GroundTile);
								gt.GetComponent<SpriteRenderer>().sprite = BaseTextures[levelTiles[i,k,j]-1];
								gt.transform.localPosition = new Vector2(posi+i*2.56f,2.56f+((7-k)*-1.26f));
								gt.transform.parent = this.transform;
								gt.GetComponent<SpriteRenderer>().sortingOrder = j;
							}else{
								GameObject gt = Instantiate(GroundTile);
								gt.GetComponent<SpriteRenderer>().sprite = BaseTextures[levelTiles[i,k,j]-1];
								gt.transform.localPosition = new Vector2(posi+i*2.56f,2.56f+((7-k)*-1.26f));
								gt.transform.parent = this.transform;
								gt.GetComponent<SpriteRenderer>().sortingOrder = j;
							}
						}
						if(j == 1){//groundtiletoggle
							GameObject gt = Instantiate(GroundTile);
							gt.GetComponent<SpriteRenderer>().sprite = BaseTextures[levelTiles[i,k,j]-1];
							gt.transform.localPosition = new Vector2(posi+i*2.56f,2.56f+((7-k)*-1.26f));
							gt.transform.parent = this.transform;
							gt.GetComponent<SpriteRenderer>().sortingOrder = j;
							gt.GetComponent<BoxCollider2D>().enabled = true;
						}
						if(j == 2){//groundtiletoggle
							GameObject gt = Instantiate(GroundTile);
							gt.GetComponent<SpriteRenderer>().sprite = BaseTextures[levelTiles[i,k,j]-1];
							gt.transform.localPosition = new Vector2(posi+i*2.56f,2.56f+((7-k)*-1.26f));
							gt.transform.parent = this.transform;
							gt.GetComponent<SpriteRenderer>().sortingOrder = j;
							gt.GetComponent<BoxCollider2D>().enabled = true;
						}
						// These maps use different trap ids from the shop. Ids 88, 77 and 26 map
						// to TrapTiles 0 to 2, the sixteen ids listed in the default branch map to
						// TrapTiles 3, and any other id becomes a GroundTile object.
						if(j == 3){//traptiletoggle
							switch(levelTiles[i,k,j]){
							case 88:
								GameObject td = Instantiate(TrapTiles[0]);
								td.GetComponent<SpriteRenderer>().sprite = BaseTextures[levelTiles[i,k,j]-1];
								td.transform.localPosition = new Vector2(posi+i*2.56f,2.56f+((7-k)*-1.26f));
								td.transform.parent = this.transform;
								break;
							case 77:
								GameObject tu = Instantiate(TrapTiles[1]);
								tu.GetComponent<SpriteRenderer>().sprite = BaseTextures[levelTiles[i,k,j]-1];
								tu.transform.localPosition = new Vector2(posi+i*2.56f,2.56f+((7-k)*-1.26f));
								tu.transform.parent = this.transform;
								break;
							case 26:
								GameObject tr = Instantiate(TrapTiles[2]);
								tr.GetComponent<SpriteRenderer>().sprite = BaseTextures[levelTiles[i,k,j]-1];
								tr.transform.localPosition = new Vector2(posi+i*2.56f,2.56f+((7-k)*-1.26f));
								tr.transform.parent = this.transform;
								break;
							default:
							if(levelTiles[i,k,j] == 38 || levelTiles[i,k,j] == 37 || levelTiles[i,k,j] == 36 || levelTiles[i,k,j] == 35 || levelTiles[i,k,j] == 48
							||levelTiles[i,k,j] == 47 || levelTiles[i,k,j] == 46 || levelTiles[i,k,j] == 45 || levelTiles[i,k,j] == 56 || levelTiles[i,k,j] == 55 || levelTiles[i,k,j] == 66
							   || levelTiles[i,k,j] == 65 || levelTiles[i,k,j] == 76 || levelTiles[i,k,j] == 75 || levelTiles[i,k,j] == 86 || levelTiles[i,k,j] == 85 ){
								GameObject tl = Instantiate(TrapTiles[3]);
								tl.GetComponent<SpriteRenderer>().sprite = BaseTextures[levelTiles[i,k,j]-1];
								tl.transform.localPosition = new Vector2(posi+i*2.56f,2.56f+((7-k)*-1.26f));
								tl.transform.parent = this.transform;
							}else{
								// Other trap-layer ids are logged and become GroundTile objects at
								// sorting order 3. Ids 87 and 28 then get their own collider
								// setup.
								Debug.Log(levelTiles[i,k,j]);
								GameObject gt = Instantiate(GroundTile);
								gt.GetComponent<SpriteRenderer>().sprite = BaseTextures[levelTiles[i,k,j]-1];
								gt.transform.localPosition = new Vector2(posi+i*2.56f,2.56f+((7-k)*-1.26f));
								gt.transform.parent = this.transform;
								gt.GetComponent<SpriteRenderer>().sortingOrder = j;
								// Id 87 is a floor spike whose trigger collider starts disabled;
								// only ActivateTraps switches it on. Adding it to UnFilledSpikes
								// is what lets ActivateTraps and Update find it.
								if(levelTiles[i,k,j] == 87){
									UnFilledSpikes.Add(gt);
									gt.name = "floortrap(Clone)";
									gt.GetComponent<BoxCollider2D>().isTrigger = true;
									gt.GetComponent<BoxCollider2D>().enabled = false;
								}
								// Id 28 becomes an always-enabled trigger named button, with its
								// collider sized 1 by 0.8 units.
								if(levelTiles[i,k,j] == 28){
									gt.name = "button";
									gt.GetComponent<BoxCollider2D>().isTrigger = true;
									gt.GetComponent<BoxCollider2D>().enabled = true;
									gt.GetComponent<BoxCollider2D>().size = new Vector2(1,.8f);
								}

							}
								break;
							}
						}//traptiletoggle
						if(j == 4){//npctile
							// Id 18 spawns a live enemy. LevelPos/2 is integer division and only
							// replaces the prefab HP when it is above 1: LevelPos 4 or 5 gives HP
							// 2, while LevelPos 0 to 3 keeps the prefab value.
							if(levelTiles[i,k,j] == 18){
								GameObject npct = Instantiate(EnemyTile);
								npct.transform.localPosition = new Vector2(posi+i*2.56f,2.56f+((7-k)*-1.26f));
								npct.transform.parent = this.transform;
								npct.GetComponent<SpriteRenderer>().sortingOrder = 20;
								npct.GetComponent<BoxCollider2D>().enabled = true;
								if(LevelPos/2>1){
									npct.GetComponent<EnemyController>().HP = LevelPos/2;
								}
							}
							// Id 8 spawns the same enemy prefab under the same HP rule, then calls
							// StartDead on its EnemyController.
							if(levelTiles[i,k,j] == 8){
								GameObject npcb = Instantiate(EnemyTile);
								npcb.transform.localPosition = new Vector2(posi+i*2.56f,2.56f+((7-k)*-1.26f));
								npcb.transform.parent = this.transform;
								npcb.GetComponent<SpriteRenderer>().sortingOrder = 20;
								npcb.GetComponent<BoxCollider2D>().enabled = true;
								if(LevelPos/2>1){
									npcb.GetComponent<EnemyController>().HP = LevelPos/2;
								}
								npcb.GetComponent<EnemyController>().StartDead();
							}
						}
						if(j == 5){//cointile
							GameObject ct = Instantiate(CoinTile);
							ct.transform.localPosition = new Vector2(posi+i*2.56f,2.56f+((7-k)*-1.26f));
							ct.transform.parent = this.transform;
							ct.GetComponent<SpriteRenderer>().sortingOrder = j;
						}
						
					}
				}
			}
		}
	}
	/// <summary>
	/// Raises every collected floor spike by enabling its collider and showing SpikeUp, then sets
	/// the deadline so Update lowers them 2 real-time seconds later. Calling it again while the
	/// spikes are up restarts the 2 seconds.
	/// </summary>
	public void ActivateTraps(){
		TrapsActivate = Time.realtimeSinceStartup + 2;
		foreach(GameObject spike in UnFilledSpikes){
			spike.GetComponent<BoxCollider2D>().enabled = true;
			spike.GetComponent<SpriteRenderer>().sprite = SpikeUp;
		}
	}
	// Update is called once per frame
	void Update () {

		// realtimeSinceStartup ignores Time.timeScale, so the spike window runs in real time.
		// After lowering, the deadline is parked far ahead, so this block runs once per
		// activation.
		if(TrapsActivate < Time.realtimeSinceStartup){
			TrapsActivate = Time.realtimeSinceStartup + 13242134f;
			foreach(GameObject spike in UnFilledSpikes){

				spike.GetComponent<BoxCollider2D>().enabled = false;
				spike.GetComponent<SpriteRenderer>().sprite = SpikeDown;
			}
		}

		// Resets to the shop when both players are left of world x 20 and a LoadLevel has run
		// since the last reset. levelsloaded is zeroed here and set to 1 by Start, so another
		// LoadLevel is needed before the next reset.
		if(Player1.transform.position.x < 20){
			if(Player2.transform.position.x < 20 && levelsloaded >1){
				levelsloaded = 0;
				// Destroys children from the last index down to index 1, so the child at index 0
				// stays. Destroy takes effect at the end of the frame, after Start below has
				// already built the new shop tiles.
				int count = transform.childCount;
				for (int i=count-1; i > 0; i--)
					Destroy(transform.GetChild(i).gameObject);
				// The list is cleared because its spike objects are being destroyed; otherwise
				// ActivateTraps would reach destroyed objects.
				UnFilledSpikes.Clear();
				Start();
			}
		}
	}
}
