using UnityEngine;

/// <summary>
/// Empty behaviour; it only identifies the object as a coin.
/// </summary>
public class Coin : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
