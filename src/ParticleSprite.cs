using UnityEngine;

public class ParticleSprite : MonoBehaviour {
	public ParticleSystem thispart;
	// Use this for initialization
	void Start () {

		// Draws the particles above sprites using lower sorting orders.
		thispart.renderer.sortingOrder = 50;
		Debug.Log("PART START");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
