/*
 * Shows a sound settings dialog whose toggle flips the SoundOn PlayerPrefs value and enables or
 * disables an AudioSource to match.
 */
using UnityEngine;

public class SoundSettings : MonoBehaviour {

	public GameObject SoundSettingDialogue;
	public GameObject OnButton;
	public GameObject OffButton;
	public AudioSource AudioLisner;

	bool isSoundOn = true;

	void Start(){

		SoundSettingDialogue.SetActive (false);
	
				// SoundOn 0, which is also what a missing key returns, means sound is on.
				if (PlayerPrefs.GetInt("SoundOn") == 0){
					OnButton.SetActive(true);
					OffButton.SetActive(false);
					AudioLisner.enabled = true;
				} else {
					OnButton.SetActive(false);
					OffButton.SetActive(true);
					AudioLisner.enabled = false;
				}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SoundOnOffButtonOnClick(){
	
		// Decides from the stored value: 0 becomes 1 (off), and 1 or any other value becomes 0
		// (on).
		if (PlayerPrefs.GetInt("SoundOn") == 0){
				isSoundOn = false;
				OnButton.SetActive(false);
				OffButton.SetActive(true);

				PlayerPrefs.SetInt("SoundOn",1);
				AudioLisner.enabled = false;
		} else {
				isSoundOn = true;
					OnButton.SetActive(true);
					OffButton.SetActive(false);
				PlayerPrefs.SetInt("SoundOn",0);
				AudioLisner.enabled = true;
		}
	}

	public void DoneButtonOnClick(){
		SoundSettingDialogue.SetActive (false);
	}

	public void SettingButtonOnClick(){
		SoundSettingDialogue.SetActive (true);
	}
}
