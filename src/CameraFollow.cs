/*
 * Moves the camera toward the midpoint of two targets and loads level chunks as it travels. While
 * Direction is "Right", Xpos is a floor that only rises, so the camera drifts forward but not
 * back; "Left" mirrors this. HomeTime turns the camera back and revives every tagged enemy, and
 * goodForWhatAilsYe restores rightward travel and resets the level count. ScreenShake starts a
 * half-second jitter that Update adds after positioning.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	private Vector3 NewPos;
	public GameObject LevelImporter;
	private float Xpos;
	public string Direction;
	public Transform Target1;
	public Transform Target2;
	private float ShakeLength;
	private float shakeAmount;
	private int levelsLoaded;

	// Use this for initialization
	void Start () {
		levelsLoaded = 0;
		Xpos = -10.0f;
		Direction="Right";
	}
	public void HomeTime(){
		Debug.Log("HOMETIME");
		Direction="Left";
		foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
		{
			// Integer division: 5 levels loaded gives HP 2, and a single level gives 0.
			enemy.GetComponent<EnemyController>().HP = levelsLoaded/2;
			enemy.GetComponent<EnemyController>().Alive = true;
			enemy.GetComponent<EnemyController>().thisHead.enabled = true;
			enemy.GetComponent<BoxCollider2D>().enabled=true;
			enemy.GetComponent<EnemyController>().ThisAnim.SetBool("IsDead",false);
		}
	}
	public void goodForWhatAilsYe(){
		Debug.Log("GOODAILS");
		Direction="Right";
		Xpos=0.0f;
		levelsLoaded = 0;
	}
	// Update is called once per frame
	void Update () {
		// With levelsLoaded 0, chunk 1 loads once x passes 40; the next loads past 90. At most one
		// chunk loads per frame.
		if(transform.position.x+10>(50*(levelsLoaded+1))){
			levelsLoaded++;
			LevelImporter.GetComponent<LevelImporter>().LoadLevel(levelsLoaded);
			Debug.Log("CREATING LEVEL + " + transform.position.x + " / " + levelsLoaded);

		}

		NewPos = (Target1.localPosition + Target2.localPosition)/2;
		if(Direction=="Right"){
			// Targets closer than 8 units push the aim ahead by the gap. At distance 3 it moves 5
			// units right.
			float distance = Vector2.Distance(Target1.localPosition,Target2.localPosition);
			if((8.0f - distance)>0){
				NewPos.x+=(8.0f - distance);
			}
		}
		if(Direction=="Right"){
			// Floor trails 5 units behind the camera. A target behind it makes the camera ease
			// toward the floor instead.
			if((transform.localPosition.x - 5.0f)>Xpos){
				Xpos=transform.localPosition.x - 5.0f;
			}

			if(NewPos.y>0.5f){
				NewPos.y = 0.5f;
			}
			if(NewPos.y<-0.5f){
				NewPos.y = -0.5f;
			}
			if(NewPos.x>Xpos){
				// Each axis moves 2% of the remaining gap per frame, and z stays at -10.
				transform.position = new Vector3(Mathf.Lerp(transform.position.x, NewPos.x, .02f), Mathf.Lerp(transform.position.y, NewPos.y, .02f), -10);
			}else{
				transform.position = new Vector3(Mathf.Lerp(transform.position.x, Xpos, .02f), Mathf.Lerp(transform.position.y, NewPos.y, .02f), -10);	
			}

		}else{
			if((transform.localPosition.x + 5.0f)<Xpos){
				Xpos=transform.localPosition.x + 5.0f;
			}

			if(NewPos.y>0.5f){
				NewPos.y = 0.5f;
			}
			if(NewPos.y<-0.5f){
				NewPos.y = -0.5f;
			}
			if(NewPos.x<Xpos){
				transform.position = new Vector3(Mathf.Lerp(transform.position.x, NewPos.x, .02f), Mathf.Lerp(transform.position.y, NewPos.y, .02f), -10);
			}else{
				transform.position = new Vector3(Mathf.Lerp(transform.position.x, Xpos, .02f), Mathf.Lerp(transform.position.y, NewPos.y, .02f), -10);	
			}
		}
		 
		if(ShakeLength > Time.realtimeSinceStartup) {
			// Dividing by 10 × amount makes a larger amount give a smaller jitter.
			float scaler=Random.Range(-10f,11f)/(10.0f*shakeAmount); 
			float height=Random.Range(-10f,11f)/(10.0f*shakeAmount);
			// The factor runs from -0.5 at the start to 0 at the end, so the jitter fades out.
			scaler *= (Time.realtimeSinceStartup-ShakeLength);
			height *= (Time.realtimeSinceStartup-ShakeLength);
			transform.position = new Vector3(transform.position.x+scaler,transform.position.y+height,-10);
		}
	}
	public void ScreenShake(float amount){
		ShakeLength = Time.realtimeSinceStartup + 0.5f;
		shakeAmount = amount;
	}
}
