/*
 * Spawns a copy of the Enemy prefab at this object's position every three seconds once either
 * player, found by name at start, has come within 10 units.
 */
using UnityEngine;

public class SpawnerController : MonoBehaviour {
    public GameObject Player1;
    public GameObject Player2;
    public GameObject Enemy;
    /// <summary>
    /// Set when a player comes near and never cleared, so spawning continues after that.
    /// </summary>
    private bool SpawnActive;
    private float LastSpawn;

	// Use this for initialization
	void Start () {
        Player1 = GameObject.Find("guy1");
        Player2 = GameObject.Find("guy2");
    }
	
	// Update is called once per frame
	void Update () {
        // Keeps the nearer player's distance. For example, 12 and 8 give 8, which is under 10 and
        // turns spawning on.
        float distance = Vector2.Distance(this.transform.localPosition, Player1.transform.localPosition);
        if (Vector2.Distance(this.transform.localPosition, Player2.transform.localPosition) < distance)
        {
            distance = Vector2.Distance(this.transform.localPosition, Player2.transform.localPosition);
            if(distance < 10f)
            {
                SpawnActive = true;
            }
        }
        else
        {
            if (distance < 10f)
            {
                SpawnActive = true;
            }
        }
        
        if(SpawnActive && Time.realtimeSinceStartup > LastSpawn)
        {
            var theenemy = Instantiate(Enemy);
            theenemy.transform.localPosition = this.transform.localPosition;
            // LastSpawn holds the next allowed spawn time. It starts at zero, so the first enemy
            // appears on the frame spawning turns on.
            LastSpawn = Time.realtimeSinceStartup + 3f;
        }
    }
}
