/*
 * Drives an enemy that chases one of two players found by name in Start. While Alive, each physics
 * step targets the nearer player within 10 units, or the other one if that player is not Living.
 * It then pushes toward the target unless a swing is running. Colliding with a "guy" object starts
 * a 0.75-second swing. GetHit and sword triggers cost HP and knock the enemy back, and HP below 1
 * kills it. CameraFollow.HomeTime can set Alive back to true.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour {

	public GameObject Player1;
	public GameObject Player2;
	/// <summary>
	/// Starts at 0, which matches neither branch, so the enemy stays idle until a player comes
	/// within 10 units. The last target persists after that player leaves range.
	/// </summary>
	private int PlayerTarget;
	private float SpeedMod;
	public int HP;
	public bool Alive;

	public Animator ThisAnim;
	public SpriteRenderer thisHead;
	/// <summary>
	/// Realtime at which the current swing ends.
	/// </summary>
	private float Swinging;
	// Use this for initialization
	void Start () {
		Swinging = Time.realtimeSinceStartup;
		Player1 = GameObject.Find("guy1");
		Player2 = GameObject.Find("guy2");

	}
	
	// Update is called once per frame
	void Update () {
	}
	void FixedUpdate(){
		if(Alive){
			// Positive x velocity flips the sprite by negating its x scale.
			if(rigidbody2D.velocity.x>0){
				transform.localScale=new Vector3(-0.75f,0.75f,1.0f);
			}else{
				transform.localScale=new Vector3(0.75f,0.75f,1.0f);
			}
			GetComponent<BoxCollider2D>().enabled=true;
			float distance = Vector2.Distance(transform.localPosition,Player1.transform.localPosition);
			// On a tie, the Player1 branch is taken.
			if(Vector2.Distance(transform.localPosition,Player2.transform.localPosition)<distance){
				distance = Vector2.Distance(transform.localPosition,Player2.transform.localPosition);
				if(distance < 10){
					if(Player2.GetComponent<PlayerMovement>().Living){
						PlayerTarget=2;
					}else{
						PlayerTarget=1;
					}
				}
			}else{
				if(distance < 10){
					if(Player1.GetComponent<PlayerMovement>().Living){
						PlayerTarget=1;
					}else{
						PlayerTarget=2;
					}
				}
			}
			if(PlayerTarget==1){
				// Each axis is clamped to [-1, 1]: an offset of (3, -0.4) becomes (1, -0.4).
				Vector2 dircal=Player1.transform.localPosition-transform.localPosition;
				if(dircal.x>1.0f){
					dircal= new Vector2(1.0f,dircal.y);
				}
				if(dircal.x<-1.0f){
					dircal= new Vector2(-1.0f,dircal.y);
				}
				if(dircal.y>1.0f){
					dircal= new Vector2(dircal.x,1.0f);
				}
				if(dircal.y<-1.0f){
					dircal= new Vector2(dircal.x,-1.0f);
				}
				if(Swinging<Time.realtimeSinceStartup){
					rigidbody2D.AddForce(dircal);
				}
			}
			if(PlayerTarget==2){
				Vector2 dircal=Player2.transform.localPosition-transform.localPosition;
				if(dircal.x>1.0f){
					dircal= new Vector2(1.0f,dircal.y);
				}
				if(dircal.x<-1.0f){
					dircal= new Vector2(-1.0f,dircal.y);
				}
				if(dircal.y>1.0f){
					dircal= new Vector2(dircal.x,1.0f);
				}
				if(dircal.y<-1.0f){
					dircal= new Vector2(dircal.x,-1.0f);
				}
				// Movement toward either player stops while a swing is in progress.
				if(Swinging<Time.realtimeSinceStartup){
					rigidbody2D.AddForce(dircal);
				}
			}

			// Ends the swing animation once the swing time has passed.
			if(Swinging<Time.realtimeSinceStartup){
				ThisAnim.SetBool("Swing",false);
			}
		}else{
			// Re-applied every step while dead, so the head and collider stay off.
			thisHead.enabled = false;
			GetComponent<BoxCollider2D>().enabled=false;
		}
	}
	void OnCollisionEnter2D(Collision2D coll){
		if(coll.gameObject.name.Contains("guy")){
			Swinging=Time.realtimeSinceStartup+0.75f;
			ThisAnim.SetBool("Swing",true);
			Camera.main.GetComponent<MusicPlayer>().PlaySound("hit");
		}
	}
	public void GetHit(Vector3 pos){
		Camera.main.GetComponent<MusicPlayer>().PlaySound("hit");
		HP--;
		// The impulse is not normalized, so a hit from farther away pushes harder.
		Vector2 dircal=transform.position-pos;
		rigidbody2D.AddForce(dircal,ForceMode2D.Impulse);
		if(HP<1){
			Alive=false;
			ThisAnim.SetBool("IsDead",true);
			thisHead.enabled = false;
		}
	}
	/// <summary>
	/// Enters the dead state directly, with no sound or knockback.
	/// </summary>
	public void StartDead(){
		thisHead.enabled = false;
		HP=0;
		Alive=false;
		ThisAnim.SetBool("IsDead",true);
	}
	void OnTriggerEnter2D(Collider2D other){
		Debug.Log(other.gameObject.name);
        if(other.gameObject.name.Equals("Sword")){
        	Camera.main.GetComponent<MusicPlayer>().PlaySound("hit");
			// Damage comes from a WeaponController on the sword or its parents.
			HP-=other.GetComponentInParent<WeaponController>().Damage;
			Vector2 dircal=transform.position-other.gameObject.transform.position;
			rigidbody2D.AddForce(dircal,ForceMode2D.Impulse);
			if(HP<1){
				Alive=false;
				ThisAnim.SetBool("IsDead",true);
				thisHead.enabled = false;
			}
		}
		// This object knocks the enemy back but deals no damage.
		if(other.gameObject.name.Equals("shieldeffectexp1")){
			Vector2 dircal=transform.position-other.gameObject.transform.position;
			rigidbody2D.AddForce(dircal,ForceMode2D.Impulse);
		}
	}
}
