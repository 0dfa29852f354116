/*
 * Animates a melee sword or a bow over a 0.45-second real-time window that Swing opens. During the
 * window the sword plays its swing animation and rotates 8 degrees per frame for the first 0.15
 * seconds. The bow draws back 0.03 units per frame over that same span. Once the window ends,
 * Update restores the rest pose each frame, and for the sword it also disables its collider.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour {

    public string WeaponType;
    /// <summary>
    /// Real-time end of the current swing, so a swing is in progress while this lies in the future.
    /// </summary>
    private float Swingstart;
    private float angle;
    public GameObject Sword;
    public int Damage;
    public Animator SwordSwing;

	// Use this for initialization
	void Start ()
    {
        // Overrides any Damage value set before Start runs.
        Damage = 1;
	}
	
	// Update is called once per frame
	void Update ()
    {

        if (Swingstart > Time.realtimeSinceStartup)
        {
            if (WeaponType == "Sword")
            {
                SwordSwing.SetBool("IsSwing", true);
                this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, 0f);
                // A swing started at t=10 ends at 10.45, so this holds only until t=10.15.
                if(Swingstart > Time.realtimeSinceStartup + 0.3f)
                {
                    this.transform.Rotate(new Vector3(0f, 0f, 8f));
                }
                
            }
            if (WeaponType == "Bow")
            {
                if(Swingstart > Time.realtimeSinceStartup + 0.3f)
                {
                    this.transform.localPosition = new Vector3(this.transform.localPosition.x - 0.03f, this.transform.localPosition.y,0f);
                }
                    
            }
        }
        else
        {
            if (WeaponType == "Sword")
            {
                Sword.GetComponent<BoxCollider2D>().enabled = false;
                // Resets rotation and position every idle frame, undoing the rotation or draw-back
                // from the last swing.
                this.transform.rotation = Quaternion.identity;
                SwordSwing.SetBool("IsSwing", false);
                this.transform.localPosition = new Vector3(-1f, -0.25f, 0f);
            }
            if (WeaponType == "Bow")
            {
                this.transform.rotation = Quaternion.identity;
                this.transform.localPosition = new Vector3(-0.9f, 0.1f, 0f);
            }
        }
    }
    public void Swing()
    {
        // Calls during a swing are ignored, so repeated calls don't extend it.
        if(Swingstart < Time.realtimeSinceStartup)
        {
            Swingstart = Time.realtimeSinceStartup + 0.45f;
        }
    }
}
