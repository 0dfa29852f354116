/*
 * Loops background music by alternating two AudioSources, starting the other song whenever the
 * current one stops. Also plays named sound effects with a slight random pitch change.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour {

	public AudioSource song1;
	public AudioSource song2;
	private string currentSong;

	public AudioSource Swing;
	public AudioSource Shoot;
	public AudioSource Hit;
	public AudioSource Spikes;
	public AudioSource Arrow;
	public AudioSource Teleport;
	public AudioSource Shieldslam;
	public AudioSource Coin;
	public AudioSource Goback;

	// Use this for initialization
	void Start () {
		currentSong = "Song1";
	}
	
	// Update is called once per frame
	void Update () {

		// If song1 is not playing on the first Update, the switch to song2 happens at once.
		if(currentSong == "Song1"){
			if(!song1.isPlaying){
				currentSong = "Song2"; 
				song2.Play();
			}
		}
		if(currentSong == "Song2"){
			if(!song2.isPlaying){
				currentSong = "Song1"; 
				song1.Play();
			}
		}

	}
	/// <summary>
	/// Each lowercase name matches one case exactly. The pitch is set to a random value between
	/// 0.98 and 1.02 before playing, and an unknown name plays nothing.
	/// </summary>
	public void PlaySound(string SoundName){
		switch(SoundName){
		case "swing":
			Swing.pitch = Random.Range(.98f,1.02f);
			Swing.Play();
			break;
		case "shoot":
			Shoot.pitch = Random.Range(.98f,1.02f);
			Shoot.Play();
			break;
		case "hit":
			Hit.pitch = Random.Range(.98f,1.02f);
			Hit.Play();
			break;
		case "spikes":
			Spikes.pitch = Random.Range(.98f,1.02f);
			Spikes.Play();
			break;
		case "arrow":
			Arrow.pitch = Random.Range(.98f,1.02f);
			Arrow.Play();
			break;
		case "teleport":
			Teleport.pitch = Random.Range(.98f,1.02f);
			Teleport.Play();
			break;
		case "shieldslam":
			Shieldslam.pitch = Random.Range(.98f,1.02f);
			Shieldslam.Play();
			break;
		case "coin":
			Coin.pitch = Random.Range(.98f,1.02f);
			Coin.Play();
			break;
		case "goback":
			Goback.pitch = Random.Range(.98f,1.02f);
			Goback.Play();
			break;
			}
	}
}
