/*
 * Moves a projectile a fixed step each physics tick in a named direction, removes it about one
 * second of real time after it starts, and applies hits on contact. A collision with an enemy
 * clone or a player object calls their hit methods before the projectile is destroyed. Touching
 * the shield trigger also destroys it.
 */
using UnityEngine;

public class ProjectileController : MonoBehaviour {

    public string Direction;
    /// <summary>
    /// Real-time deadline after which FixedUpdate destroys the projectile.
    /// </summary>
    private float Alive;
    public bool IsPlayer;
    public int Damage;

	// Use this for initialization
	void Start () {
        Alive = Time.realtimeSinceStartup + 1f;	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void FixedUpdate()
    {
        if (Direction == "Right") { transform.Translate(new Vector3(0.3f, 0f, 0f)); }
        if (Direction == "Left") { transform.Translate(new Vector3(-0.3f, 0f, 0f)); }
        // Down moves in world space, so the arrow trap's -90 degree rotation doesn't bend the
        // path. Right and Left move in local space.
        if (Direction == "Down") { transform.Translate(new Vector3(0f, -0.3f, 0f),Space.World); }
        if(Time.realtimeSinceStartup > Alive)
        {
            Destroy(this.gameObject);
        }
    }
    void OnCollisionEnter2D(Collision2D coll)
    {
        if(coll.gameObject.name == "enemy(Clone)")
        {
            // Damage 3 calls GetHit three times, while 0 or less calls it none.
            for (int i = 0; i < Damage; i++)
            {
                coll.gameObject.GetComponent<EnemyController>().GetHit(transform.position);
            }
           
            Destroy(this.gameObject);
        }
        if(coll.gameObject.name.Contains("guy"))
        {
            // IsPlayer selects the weaker hit.
            if(IsPlayer)
            {
                coll.gameObject.GetComponent<PlayerMovement>().GetHitWeak();
            }
            else
            {
                coll.gameObject.GetComponent<PlayerMovement>().GetHit();
            }
        }
        // Reached for every collision, so a projectile that hits anything is removed.
        Destroy(this.gameObject);
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name == "shieldeffectexp2")
        {
            Destroy(this.gameObject);
        }
        
    }
}
