/*
 * Runs one of three trap behaviours chosen by the TrapStyle string. Arrow traps fire a downward
 * arrow every two seconds from Update. Spike traps show their spike sprite for half a second after
 * SteppedOn. Crack traps swap sprites on SteppedOn and SteppedOff, and become solid when stepped
 * off.
 */
using UnityEngine;

public class TrapController : MonoBehaviour {

    public string TrapStyle;
    public GameObject Arrow;
    public GameObject Spike;
    public Sprite CrackStand;
    public Sprite CrackHole;
    /// <summary>
    /// Holds the next firing time for Arrow traps and the end of the visible window for Spike
    /// traps.
    /// </summary>
    private float LastActivate;
	
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (TrapStyle == "Arrow" && LastActivate < Time.realtimeSinceStartup)
        {
            Camera.main.GetComponent<MusicPlayer>().PlaySound("arrow");
            LastActivate = Time.realtimeSinceStartup + 2f;
            var temparo = Instantiate(Arrow);
            // Turns the arrow sprite to point down. The Down direction moves in world space, so
            // this rotation doesn't change its path.
            temparo.transform.Rotate(new Vector3(0f, 0f, -90f));
            temparo.GetComponent<ProjectileController>().Direction = "Down";
            temparo.transform.position = this.transform.position;
        }
        if(TrapStyle == "Spike")
        {
            // Stepping on at t=5 sets 5.5, so the spike shows until then.
            if(LastActivate > Time.realtimeSinceStartup)
            {
                Spike.GetComponent<SpriteRenderer>().enabled = true;
            }
            else
            {
                Spike.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
        if(TrapStyle == "Crack")
        {

        }
    }

    public void SteppedOn()
    {
        if(TrapStyle == "Spike")
        {
            LastActivate = Time.realtimeSinceStartup + 0.5f;
        }
        if (TrapStyle == "Crack")
        {
            this.GetComponent<SpriteRenderer>().sprite = CrackStand;
        }
    }
    public void SteppedOff()
    {
        
        if (TrapStyle == "Crack")
        {
            
            this.GetComponent<SpriteRenderer>().sprite = CrackHole;
            // With the trigger off, the crack's collider becomes solid instead of only detecting
            // overlap.
            this.GetComponent<BoxCollider2D>().isTrigger = false;
        }
    }
}
