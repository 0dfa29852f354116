/*
 * Runs one of two locally controlled players, chosen by PlayerNumber, each with its own input axes
 * and buttons. Update handles death and revival, the heart, money-bag and magic-glow displays, the
 * red hit flash, the slime recovery timer, the unstuck and go-back features, and attacks and
 * abilities: a shield stomp for player 1 and a short teleport dash for player 2. FixedUpdate
 * applies movement forces while keeping each player within about 7 units of the camera
 * horizontally. The collision and trigger callbacks handle damage, coins, traps, slime and potion
 * purchases, and change the HP, coin and drag state that Update reads on the next frame. Two
 * instances read each other's Direction through OtherPlayer, so both must be wired to each other.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour {

	public GameObject OtherPlayer;
	/// <summary>
	/// Selects the control scheme: 1 uses the unsuffixed axes and buttons, 2 uses the ones ending
	/// in "2"; any other value reads no input.
	/// </summary>
	public int PlayerNumber;

	public GameObject Weapon;
	public GameObject Arrow;

	/// <summary>
	/// Time at which the current shield stomp ends; stomping is allowed again once real time passes
	/// it.
	/// </summary>
	private float ShieldGrow;
	public GameObject ShieldSplash1;
	public GameObject ShieldSplash2;

	/// <summary>
	/// Fractional magic meter; the whole part picks how many glows light, and each stomp or
	/// teleport spends one.
	/// </summary>
	private float MagicCharges;

	public Sprite BlurSprite;
	public Animator ThisAnim;
	/// <summary>
	/// Hit points; Update turns them into heart colours, and any value below 1 marks the player as
	/// dead.
	/// </summary>
	private int HP;
	private Sprite NormSprite;

	/// <summary>
	/// End time of the current teleport dash; while it is in the future, player 2 ignores movement
	/// input and the blur sequence plays.
	/// </summary>
	private float TeleStart;
	/// <summary>
	/// Time at which slime sliding ends and normal drag and mass come back; OnTriggerEnter2D and
	/// OnTriggerExit2D push it forward.
	/// </summary>
	private float slideGap;

	private int PlayerCoins;
	/// <summary>
	/// Highest coin count reached so far; potion purchases compare the current coins against half
	/// of it.
	/// </summary>
	private int maxcoins;
	/// <summary>
	/// Holds "Deeper", "GoBack" or "HomeTime"; the other player's instance reads it to decide when
	/// both have asked to go back.
	/// </summary>
	public string Direction;

	public SpriteRenderer Glow1;
	public SpriteRenderer Glow2;
	public SpriteRenderer Glow3;

	public SpriteRenderer BackImg;

	public GameObject Unstuck;
	private GameObject TempUnstuck;
	/// <summary>
	/// Time at which a held unstuck request moves this player onto the other player; it is parked
	/// very far ahead whenever no request is active.
	/// </summary>
	private float UnstuckTime;
	/// <summary>
	/// Deadline for the other player to also press go-back before this player's Direction falls
	/// back to "Deeper".
	/// </summary>
	private float backTime;

	/// <summary>
	/// Indexed 0 to 10 by the coin thresholds in Update, so it needs at least eleven sprites.
	/// </summary>
	public System.Collections.Generic.List<Sprite> MoneyBags;
	public SpriteRenderer MoneyBag;
	public SpriteRenderer Heart1;
	public SpriteRenderer Heart2;
	public SpriteRenderer Heart3;
	public bool Living;

	public SpriteRenderer ThisBody;
	public SpriteRenderer ThisHead;
	public SpriteRenderer ThisWeapon;
	public SpriteRenderer ThisShield;

	public int Damage;
	public int Speed;

	public GameObject LevelImporter;

	// Use this for initialization
	void Start () {

		maxcoins = 5;
		PlayerCoins = 5;
		Living = true;
		Damage = 1;
		Speed = 1;
		HP = 3;
		MagicCharges = 2f;
		// Keeps the starting sprite so the teleport sequence can restore it after swapping in
		// BlurSprite.
		NormSprite = GetComponent<SpriteRenderer>().sprite;
		ShieldGrow = Time.realtimeSinceStartup;
		TeleStart = Time.realtimeSinceStartup;
		Direction = "Deeper";
		// Adds a very large offset so the stuck check in Update does not fire until an unstuck
		// request sets a real deadline.
		UnstuckTime = Time.realtimeSinceStartup + 1412312300.0f;
	}

	// Update is called once per frame
	void Update () {

		// While dead, the player is drawn as a translucent ghost with its collider off, so nothing
		// can hit it.
		if (!Living) {
			ThisBody.color = new Color (.5f, .5f, 0.9f, 0.3f);
			ThisHead.color = new Color (.5f, .5f, 0.9f, 0.3f);
			ThisWeapon.color = new Color (.5f, .5f, 0.9f, 0.3f);
			ThisShield.color = new Color (.5f, .5f, 0.9f, 0.3f);
			GetComponent<BoxCollider2D> ().enabled = false;

			// return
			if (transform.position.x < 15f) {
				HP = 1;
				ThisBody.color = new Color (.9f, .9f, .9f, 1f);
				ThisHead.color = new Color (.9f, .9f, .9f, 1f);
				ThisWeapon.color = new Color (.9f, .9f, .9f, 1f);
				ThisShield.color = new Color (.9f, .9f, .9f, 1f);
				GetComponent<BoxCollider2D> ().enabled = true;
				Living = true;
			}
		}



		//return to campfire
		if (transform.position.x < 5f) {
			Direction = "Deeper";
			Camera.main.GetComponent<CameraFollow> ().goodForWhatAilsYe ();
		}

		//hp
		if (HP == 3) {
			Heart1.color = Color.white;
			Heart2.color = Color.white;
			Heart3.color = Color.white;
		}

		if (HP == 2) {
			Heart1.color = Color.white;
			Heart2.color = Color.white;
			Heart3.color = Color.black;
		}

		if (HP == 1) {
			Heart1.color = Color.white;
			Heart2.color = Color.black;
			Heart3.color = Color.black;
		}
		// Dropping below 1 HP sets Living false; the ghost tint and disabled collider take effect
		// from the next frame.
		if (HP < 1) {
			Living = false;
			Heart1.color = Color.black;
			Heart2.color = Color.black;
			Heart3.color = Color.black;		
		}


		//sprite
		if (PlayerCoins > 0) {
			if (PlayerCoins > 1) {
				if (PlayerCoins > 2) {
					if (PlayerCoins > 4) {
						if (PlayerCoins > 7) {
							if (PlayerCoins > 12) {
								if (PlayerCoins > 20) {
									if (PlayerCoins > 33) {
										if (PlayerCoins > 54) {
											if (PlayerCoins > 88) {
												MoneyBag.sprite = MoneyBags [10];
											} else {
												MoneyBag.sprite = MoneyBags [9];
											}
										} else {
											MoneyBag.sprite = MoneyBags [8];
										}
									} else {
										MoneyBag.sprite = MoneyBags [7];
									}
								} else {
									MoneyBag.sprite = MoneyBags [6];
								}
							} else {
								MoneyBag.sprite = MoneyBags [5];
							}
						} else {
							MoneyBag.sprite = MoneyBags [4];
						}
					} else {
						MoneyBag.sprite = MoneyBags [3];
					}
				} else {
					MoneyBag.sprite = MoneyBags [2];
				}
			} else {
				MoneyBag.sprite = MoneyBags [1];
			}
		} else {
			MoneyBag.sprite = MoneyBags [0];
		}

		//reset if stuck
		if (UnstuckTime < Time.realtimeSinceStartup) {
			UnstuckTime = Time.realtimeSinceStartup + 1412312300.0f;
			transform.localPosition = OtherPlayer.transform.localPosition;
		}
		//return if nexus not activated
		if (backTime < Time.realtimeSinceStartup && Direction != "HomeTime") {
			Direction = "Deeper";
		}
		//nexus gui
		if (Direction == "GoBack") {
			BackImg.enabled = true;
		} else {
			BackImg.enabled = false;
		}
		//magic
		if (MagicCharges < 4f) {
			MagicCharges += .002f;
		}

		if (Living) {
		//glow
		switch ((int)MagicCharges) {
		case 0:
			if (PlayerNumber == 1) {
				Glow1.color = new Color (0.2f, 0.2f, 0.2f);
				Glow2.color = new Color (0.2f, 0.2f, 0.2f);
				Glow3.color = new Color (0.2f, 0.2f, 0.2f);
			} else {
					Glow1.color = new Color (0.2f, 0.2f, 0.2f);
					Glow2.color = new Color (0.2f, 0.2f, 0.2f);
					Glow3.color = new Color (0.2f, 0.2f, 0.2f);
			}
			break;
		case 1:
			if (PlayerNumber == 1) {
				Glow1.color = new Color (0f, 0.627f, 1f);
				Glow2.color = new Color (0.2f, 0.2f, 0.2f);
				Glow3.color = new Color (0.2f, 0.2f, 0.2f);
			} else {
				Glow1.color = new Color (1f, 0.62f, 0f);
				Glow2.color = new Color (0.2f, 0.2f, 0.2f);
				Glow3.color = new Color (0.2f, 0.2f, 0.2f);
			}
			break;
		case 2:
			if (PlayerNumber == 1) {
				Glow1.color = new Color (0f, 0.627f, 1f);
				Glow2.color = new Color (0f, 0.627f, 1f);
				Glow3.color = new Color (0.2f, 0.2f, 0.2f);
			} else {
				Glow1.color = new Color (1f, 0.62f, 0f);
				Glow2.color = new Color (1f, 0.62f, 0f);
				Glow3.color = new Color (0.2f, 0.2f, 0.2f);
			}
			break;
		case 3:
			if (PlayerNumber == 1) {
				Glow1.color = new Color (0f, 0.627f, 1f);
				Glow2.color = new Color (0f, 0.627f, 1f);
				Glow3.color = new Color (0f, 0.627f, 1f);
			} else {
				Glow1.color = new Color (1f, 0.62f, 0f);
				Glow2.color = new Color (1f, 0.62f, 0f);
				Glow3.color = new Color (1f, 0.62f, 0f);
			}
			break;
		}

		// After a hit sets the body red, each frame raises green and blue by 0.01 while keeping
		// red at 1, fading the tint back over about 100 frames.
		if (GetComponent<SpriteRenderer> ().color != new Color (0.9f, 0.9f, 0.9f)) {
			GetComponent<SpriteRenderer> ().color = new Color (1f, GetComponent<SpriteRenderer> ().color.g + 0.01f, GetComponent<SpriteRenderer> ().color.b + 0.01f);
		}
		//slime
		}
		// Ends slime sliding once its timer has passed, restoring high drag and low mass; with
		// slideGap at its default of 0, this runs every frame.
		if (slideGap < Time.realtimeSinceStartup) {
			gameObject.rigidbody2D.drag = 45;
			gameObject.rigidbody2D.mass = .005f;
		}
			
		//directionality
		if (rigidbody2D.velocity.x < 0) {
			transform.localScale = new Vector2 (.5f, .5f);
		} else if (rigidbody2D.velocity.x > 0) {
			transform.localScale = new Vector2 (-.5f, .5f);
		}

		//animation
		if (rigidbody2D.velocity.x < 1 && rigidbody2D.velocity.x > -1 && rigidbody2D.velocity.y < 1 && rigidbody2D.velocity.y > -1) {
			ThisAnim.SetBool ("IsMoving", false);
		} else {
			ThisAnim.SetBool ("IsMoving", true);
		}
		
		//player 1 exclusive buttons and keys
		if (PlayerNumber == 1) {
			// Holding Fire4 spawns an unstuck marker that follows the player and starts the
			// 3-second countdown checked above; releasing it removes the marker and cancels the
			// countdown.
			if (Input.GetButton ("Fire4")) {
				if (TempUnstuck == null) {
					TempUnstuck = Instantiate (Unstuck);
					UnstuckTime = Time.realtimeSinceStartup + 3f;
				}
				TempUnstuck.transform.position = gameObject.transform.position;
		
			} else {
				if (TempUnstuck != null) {
					Destroy (TempUnstuck);
					UnstuckTime = Time.realtimeSinceStartup + 1412312300.0f;

				}
			}
		


			//nexus
			if (Direction != "HomeTime") {	
				// Pressing go-back marks this player as waiting for 2 seconds. If the other player
				// is already waiting, both leave together through the camera's HomeTime call.
				if (Input.GetButtonDown ("Fire3")) {
					Camera.main.GetComponent<MusicPlayer> ().PlaySound ("goback");
					Direction = "GoBack";
					backTime = Time.realtimeSinceStartup + 2f;
					if (OtherPlayer.GetComponent<PlayerMovement> ().Direction == "GoBack") {
						BackImg.enabled = true;
						Direction = "HomeTime";
						Camera.main.GetComponent<CameraFollow> ().HomeTime ();
					}
				}
			}

			//attack
			if (Input.GetButtonDown ("Fire1")&&Living) {
				if (Weapon.GetComponent<WeaponController> ().WeaponType == "Bow") {
					Weapon.GetComponent<WeaponController> ().Swing ();
					if (transform.localScale.x == -.5f) {
						GameObject go = Instantiate (Arrow);
						go.transform.localPosition = new Vector2 (transform.localPosition.x - 1.5f, transform.localPosition.y);
						go.GetComponent<ProjectileController> ().Direction = "Right";
						go.transform.localScale = new Vector2 (2f,2f);

					} else {
						GameObject go = Instantiate (Arrow);
						go.transform.localPosition = new Vector2 (transform.localPosition.x + 1.5f, transform.localPosition.y);
						go.GetComponent<ProjectileController> ().Direction = "Left";
						go.transform.localScale = new Vector2 (-2f,2f);
					}

				}

				if (Weapon.GetComponent<WeaponController> ().WeaponType == "Sword") {
					Camera.main.GetComponent<MusicPlayer> ().PlaySound ("swing");
					Weapon.GetComponent<WeaponController> ().Swing ();
				}
			} 

			//magic
			if (Input.GetButtonDown ("Fire2")&&ShieldGrow < Time.realtimeSinceStartup && MagicCharges > 0f) {
				ThisAnim.SetBool ("ShieldStomp", true);
				Camera.main.GetComponent<MusicPlayer> ().PlaySound ("shieldslam");
				ShieldGrow = Time.realtimeSinceStartup + 1;
				MagicCharges--;
			}
			// During the 1-second stomp, both splashes grow 0.04 per frame, and the second grows
			// twice as fast in the last half second; afterwards both are reset to zero scale.
			if (ShieldGrow > Time.realtimeSinceStartup) {
				ShieldSplash1.transform.localScale = new Vector3 (ShieldSplash1.transform.localScale.x + .04f, ShieldSplash1.transform.localScale.y + .04f, 1f);
				ShieldSplash2.transform.localScale = new Vector3 (ShieldSplash2.transform.localScale.x + .04f, ShieldSplash2.transform.localScale.y + .04f, 1f);
				if (ShieldGrow < Time.realtimeSinceStartup + .5f) {
					ShieldSplash2.transform.localScale = new Vector3 (ShieldSplash2.transform.localScale.x + .04f, ShieldSplash2.transform.localScale.y + .04f, 1f);
				}
			} else {
				ThisAnim.SetBool ("ShieldStomp", false);
				ShieldSplash1.transform.localScale = new Vector3 (0, 0, 1);
				ShieldSplash2.transform.localScale = new Vector3 (0, 0, 1);
			}
		}
		//end player 1


		//start player 2
		if (PlayerNumber == 2) {
			if (Direction != "HomeTime") {	
				if (Input.GetButtonDown ("Fire32")) {
					Camera.main.GetComponent<MusicPlayer> ().PlaySound ("goback");
					Direction = "GoBack";
					backTime = Time.realtimeSinceStartup + 2f;
					if (OtherPlayer.GetComponent<PlayerMovement> ().Direction == "GoBack") {
						Direction = "HomeTime";
						Camera.main.GetComponent<CameraFollow> ().HomeTime ();
					}
				}
			
			}	

			//attack
			if (Input.GetButtonDown ("Fire12") && Living) {
				if (Weapon.GetComponent<WeaponController> ().WeaponType == "Bow") {
					Weapon.GetComponent<WeaponController> ().Swing ();
					Camera.main.GetComponent<MusicPlayer> ().PlaySound ("shoot");
					if (transform.localScale.x == -.5f) {
						GameObject go = Instantiate (Arrow);
						go.transform.localPosition = new Vector2 (transform.localPosition.x + 1.5f, transform.localPosition.y);
						go.GetComponent<ProjectileController> ().Direction = "Right";
						go.GetComponent<ProjectileController> ().IsPlayer = true;
						go.transform.localScale = new Vector2 (2f, 2f);
						go.GetComponent<ProjectileController> ().Damage = Damage;

					} else {
						GameObject go = Instantiate (Arrow);
						go.transform.localPosition = new Vector2 (transform.localPosition.x - 1.5f, transform.localPosition.y);
						go.GetComponent<ProjectileController> ().Direction = "Left";
						go.transform.localScale = new Vector2 (-2f, 2f);
						go.GetComponent<ProjectileController> ().IsPlayer = true;
						go.GetComponent<ProjectileController> ().Damage = Damage;
					}

				}
				if (Weapon.GetComponent<WeaponController> ().WeaponType == "Sword") {
					Weapon.GetComponent<WeaponController> ().Swing ();
				}
			} 

			// A teleport needs the previous dash finished, normal drag (so not while on slime) and
			// any positive charge. It turns off the collider and animator for 0.35 seconds.
			if (Input.GetButtonDown ("Fire22") && TeleStart < Time.realtimeSinceStartup && rigidbody2D.drag > 0f && MagicCharges > 0f) {
				Camera.main.GetComponent<MusicPlayer> ().PlaySound ("teleport");
				GetComponent<BoxCollider2D> ().enabled = false;
				ThisAnim.enabled = false;
				TeleStart = Time.realtimeSinceStartup + .35f;
				MagicCharges--;
			}
			// With r seconds left in the dash, the blur sprite replaces the body and hides head,
			// shield and weapon while 0.05 < r < 0.3. When r < 0.05, the normal sprite and parts
			// return. Once the dash has ended, the collider comes back only if the player is
			// alive.
			if (TeleStart > Time.realtimeSinceStartup) {
				if (TeleStart < Time.realtimeSinceStartup + .3f && TeleStart > Time.realtimeSinceStartup + .05f) {
					GetComponent<SpriteRenderer> ().sprite = BlurSprite;
					ThisHead.enabled = false;
					ThisShield.enabled = false;
					ThisWeapon.enabled = false;
				}
				if (TeleStart < Time.realtimeSinceStartup + .05f) {
					GetComponent<SpriteRenderer> ().sprite = NormSprite;
					ThisHead.enabled = true;
					ThisShield.enabled = true;
					ThisWeapon.enabled = true;
					ThisAnim.enabled = true;

				}

			} else {
				if (Living) {
					GetComponent<BoxCollider2D> ().enabled = true;

				}
			}
		}
	}



	void FixedUpdate(){

		// On slime (zero drag), input force drops to 0.02; otherwise it is 1 + 0.01 × Speed, so
		// the starting Speed of 1 gives 1.01.
		float speed = .02f;
		if (rigidbody2D.drag > 0) {
			speed = 1 + (.01f * Speed);
		}
		//player 1 movement
		if (PlayerNumber == 1) {
			// Player 1 cannot move on slime, during a shield stomp, or while an unstuck countdown
			// is running, because its deadline is then less than 5 seconds away.
			if (rigidbody2D.drag > 0 && !(ThisAnim.GetBool ("ShieldStomp")) && UnstuckTime > Time.realtimeSinceStartup + 5f) {

				if (Mathf.Abs (Input.GetAxis ("Horizontal")) > 0.1f) {
					if (Input.GetAxis ("Horizontal") > 0) {
						// Camera x minus player x above −7 means the player is less than 7 units
						// right of the camera, so pushing right is still allowed. The mirror check
						// below limits leftward travel the same way.
						if (Camera.main.transform.localPosition.x - transform.localPosition.x > -7) {
							rigidbody2D.AddForce (new Vector2 (Input.GetAxis ("Horizontal") * speed, 0f));
						}
					}

					if (Input.GetAxis ("Horizontal") < 0) {
						if (Camera.main.transform.localPosition.x - transform.localPosition.x < 7) {
							rigidbody2D.AddForce (new Vector2 (Input.GetAxis ("Horizontal") * speed, 0f));
						}
					}
				}


				if (Mathf.Abs (Input.GetAxis ("Vertical")) > 0.1f) {
					rigidbody2D.AddForce (new Vector2 (0f, Input.GetAxis ("Vertical") * speed));
				}
			}
		}

		//player 2 movement
		if (PlayerNumber == 2) {

			if (TeleStart < Time.realtimeSinceStartup) {				

				if (Mathf.Abs (Input.GetAxis ("Horizontal2")) > 0.1f) {
					if (Input.GetAxis ("Horizontal2") > 0) {
						if (Camera.main.transform.localPosition.x - transform.localPosition.x > -7) {
							rigidbody2D.AddForce (new Vector2 (Input.GetAxis ("Horizontal2") * speed, 0f));
						}

					}

					if (Input.GetAxis ("Horizontal2") < 0) {
						if (Camera.main.transform.localPosition.x - transform.localPosition.x < 7) {
							rigidbody2D.AddForce (new Vector2 (Input.GetAxis ("Horizontal2") * speed, 0f));
						}
					}
				}


				if (Mathf.Abs (Input.GetAxis ("Vertical2")) > 0.1f) {
					rigidbody2D.AddForce (new Vector2 (0f, Input.GetAxis ("Vertical2") * speed));
				}
			}
			else {
				if (rigidbody2D.velocity.x < 0) {
					if(Camera.main.transform.position.x - transform.position.x < 5){
						rigidbody2D.AddForce (new Vector2 (-4f, 0f));
					}else if(Camera.main.transform.position.x - transform.position.x > 7){
						rigidbody2D.AddForce (new Vector2 (4f, 0f));
					}else{
						rigidbody2D.AddForce (new Vector2 (-1f, 0f));
					}
				} else {
					if(Camera.main.transform.position.x - transform.position.x > -5){
						rigidbody2D.AddForce (new Vector2 (4f, 0f));
					}
					else if(Camera.main.transform.position.x - transform.position.x < -7){
						rigidbody2D.AddForce (new Vector2 (-4f, 0f));
					}else{
						rigidbody2D.AddForce (new Vector2 (1f, 0f));
					}
				}

			}
		}


		// Logs the camera-to-player horizontal offset on every physics step.
		Debug.Log (Camera.main.transform.position.x - transform.position.x);

	}

	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.name == "enemy(Clone)") {
			Camera.main.GetComponent<CameraFollow> ().ScreenShake (1f);
			GetComponent<SpriteRenderer> ().color = new Color (1f, 0f, 0f);
			// The impulse is the vector from enemy to player, so it pushes the player away, and
			// standing farther apart gives a stronger push.
			rigidbody2D.AddForce((transform.position-coll.transform.position),ForceMode2D.Impulse);
			HP--;
		}
	}

	/// <summary>
	/// Costs one HP and flashes red; Update then fades the flash and handles death if HP drops
	/// below 1.
	/// </summary>
	public void GetHit(){
		Camera.main.GetComponent<CameraFollow> ().ScreenShake (4f);
		GetComponent<SpriteRenderer> ().color = new Color (1f, 0f, 0f);
		HP--;
	}

	/// <summary>
	/// Shakes and flashes like a hit but leaves HP unchanged.
	/// </summary>
	public void GetHitWeak(){
		Camera.main.GetComponent<CameraFollow> ().ScreenShake (6f);
		GetComponent<SpriteRenderer> ().color = new Color (1f, 0f, 0f);
	}

	/// <summary>
	/// Potion purchase runs on every physics step while the player stays in the trigger and holds
	/// the attack button. Each pass requires coins above half of maxcoins (integer division).
	/// </summary>
	void OnTriggerStay2D(Collider2D other) {
		if (other.gameObject.name.Contains ("Potion")) {

			other.GetComponent<Highlight> ().SetHighlight ();
			if (PlayerNumber == 1) {
				if (Input.GetButton ("Fire1")) {
					if (PlayerCoins > maxcoins/2) {	
						// Below 267 coins, a purchase keeps a third of them (30 becomes 10); from
						// 267 up it subtracts 89 (300 becomes 211). Because 211 is still above
						// half of a 300 maximum, holding the button buys again, leaving 122.
						if ((PlayerCoins / 3) < 89) {
							Camera.main.GetComponent<MusicPlayer> ().PlaySound ("coin");
							PlayerCoins = PlayerCoins / 3;
							// Colours are matched by substring, so a potion name containing more
							// than one colour word grants every matching bonus.
							if (other.gameObject.name.Contains ("Purple")) {
								Damage++;
								Weapon.GetComponent<WeaponController> ().Damage = Damage;
								GetComponent<SpriteRenderer> ().color = Color.yellow;
	
							} 
							if (other.gameObject.name.Contains ("Red")) {
								HP++;
								GetComponent<SpriteRenderer> ().color = Color.yellow;
							} 
							if (other.gameObject.name.Contains ("Yellow")) {
								Speed++;
								GetComponent<SpriteRenderer> ().color = Color.yellow;
							} 
						} else {
							Camera.main.GetComponent<MusicPlayer> ().PlaySound ("coin");
							PlayerCoins = PlayerCoins - 89;
							if (other.gameObject.name.Contains ("Purple")) {
								Damage++;
								Weapon.GetComponent<WeaponController> ().Damage = Damage;
								GetComponent<SpriteRenderer> ().color = Color.yellow;
	
							} 
							if (other.gameObject.name.Contains ("Red")) {
								HP++;
								GetComponent<SpriteRenderer> ().color = Color.yellow;
							}
							if (other.gameObject.name.Contains ("Yellow")) {
								Speed++;
								GetComponent<SpriteRenderer> ().color = Color.yellow;
							} 
	
						} 
					}
				} 
			} else {
				if (Input.GetButton ("Fire12")) {
					if (PlayerCoins > maxcoins/2) {	
						if ((PlayerCoins / 3) < 89) {
							PlayerCoins = PlayerCoins / 3;
							Camera.main.GetComponent<MusicPlayer> ().PlaySound ("coin");
							if (other.gameObject.name.Contains ("Purple")) {
								Damage++;
								Weapon.GetComponent<WeaponController> ().Damage = Damage;
							} 
							if (other.gameObject.name.Contains ("Red")) {
								HP++;
							}
							if (other.gameObject.name.Contains ("Yellow")) {
								Speed++;
							}
						} else {
							PlayerCoins = PlayerCoins - 89;
							Camera.main.GetComponent<MusicPlayer> ().PlaySound ("coin");
							if (other.gameObject.name.Contains ("Purple")) {
								Damage++;
								Weapon.GetComponent<WeaponController> ().Damage = Damage;
							} 
							if (other.gameObject.name.Contains ("Red")) {
								HP++;
							}
							if (other.gameObject.name.Contains ("Yellow")) {
								Speed++;
							}
						} 
					}
				}
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		
		if (other.gameObject.name == "button") {
			Camera.main.GetComponent<MusicPlayer> ().PlaySound ("hit");
			// Touching a trigger named "button" asks the referenced LevelImporter to activate its
			// traps.
			LevelImporter.GetComponent<LevelImporter>().ActivateTraps();
		}

		if (other.gameObject.name == "Sword") {
			Camera.main.GetComponent<MusicPlayer> ().PlaySound ("hit");
			GetHitWeak ();
		}


		// Each coin adds one, raises the maxcoins high-water mark when exceeded, and is destroyed
		// so it counts once.
		if (other.gameObject.name == "coin(Clone)") {
			PlayerCoins++;
			if (PlayerCoins > maxcoins) {
				maxcoins = PlayerCoins;
			}
			Destroy (other.gameObject);
			Camera.main.GetComponent<MusicPlayer> ().PlaySound ("coin");

		}


		if (other.gameObject.name == "floortrap(Clone)") {
			Camera.main.GetComponent<MusicPlayer> ().PlaySound ("spikes");
			HP--;
			Camera.main.GetComponent<CameraFollow> ().ScreenShake (3f);
			GetComponent<SpriteRenderer> ().color = new Color (1f, 0f, 0f);
			// Spike traps cost one HP and knock the player 0.25 left as an impulse; the trap is
			// notified only if it has a TrapController.
			rigidbody2D.AddForce(new Vector2(-.25f,0f),ForceMode2D.Impulse);
			if (other.gameObject.GetComponent<TrapController> () != null) {
				other.gameObject.GetComponent<TrapController> ().SteppedOn ();
			}
		}



		if (other.gameObject.name == "cracktrap(Clone)") {
			other.gameObject.GetComponent<TrapController> ().SteppedOn ();
		}
		if (other.gameObject.name == "Slime(Clone)") {
			// Entering slime removes drag and raises mass. The timer is pushed very far ahead so
			// Update does not restore normal drag until the exit handler shortens it.
			gameObject.rigidbody2D.drag = 0;
			gameObject.rigidbody2D.mass = .02f;
			slideGap = Time.realtimeSinceStartup + 55555555;
		}
		
	}

	void OnTriggerExit2D(Collider2D other) {

		if (other.gameObject.name == "cracktrap(Clone)") {
			other.gameObject.GetComponent<TrapController> ().SteppedOff ();
		}
		if (other.gameObject.name == "Slime(Clone)") {
			// Leaving slime keeps the player sliding for another 0.25 seconds before Update
			// restores normal drag.
			slideGap = Time.realtimeSinceStartup + .25f;

		}

	}
}
