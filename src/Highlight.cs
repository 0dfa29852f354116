using UnityEngine;

public class Highlight : MonoBehaviour {
	private float timeset;

	// Use this for initialization
	void Start () {
		timeset=Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () {
		// Highlight lasts 0.1 seconds of real time, then the sprite returns to dimmed grey.
		if(timeset<Time.realtimeSinceStartup){
			GetComponent<SpriteRenderer>().color=new Color(0.6f,0.6f,0.6f);
		}
	}
	public void SetHighlight(){
		GetComponent<SpriteRenderer>().color=new Color(1,1,1);
		timeset=Time.realtimeSinceStartup+0.1f;
	}
}
