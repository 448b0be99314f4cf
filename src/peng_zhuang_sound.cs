using UnityEngine;

public class peng_zhuang_sound : MonoBehaviour
{
	//The time interval between two playing
	public int AUDIO_PLAY_MIN_INTERVAL = 2;
	//The time of sound started 
	private int lastPlayTime = 0;
	public bool isMotherBall = false;
	private float _volume = 0.1f;
	
	// When hit the wall this sound will be played.
	void OnCollisionEnter (){
		// Plays at most once per AUDIO_PLAY_MIN_INTERVAL seconds; the time is stored truncated to
		// whole seconds.
		if (Time.time > lastPlayTime+AUDIO_PLAY_MIN_INTERVAL){
			audio.volume = _volume;
			audio.Play ();
		
		//  ensure that the	last played time and the current time
		//  differ by more than AUDIO_PLAY_MIN_INTERVAL seconds.
			lastPlayTime = (int)Time.time;
		}
		// When the cue ball hits something, the camera jumps to an overview at (0,30,30) looking
		// at the origin.
		if(isMotherBall){
			GameObject.Find("Main Camera").transform.position = new Vector3(0,30,30);
			GameObject.Find("Main Camera").transform.LookAt(new Vector3(0,0,0));
		}
	}
}
