using UnityEngine;

public class SoundControllerInWholeGame : MonoBehaviour {


	public AudioSource AudioLisner;
	// Use this for initialization
	void Awake () {
		// "SoundOn" is inverted: 0 means sound on. A missing key also reads 0, so sound starts on.
		if (PlayerPrefs.GetInt("SoundOn") == 0){
			AudioLisner.enabled = true;
		} else {
			AudioLisner.enabled = false;
		}
			
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
