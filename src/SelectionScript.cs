/*
 * Runs the track selection screen: unlocks as many buttons as the stored track counter, shows ads,
 * and loads a chosen track or, after a fade, scene 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class SelectionScript : MonoBehaviour {

	public Sprite lockSprite;

	public List<Button> selectionButtons = new List<Button> ();
	void Start()
	{	
		Fader.Instance.FadeOut (0.8f);

		for (int i = 0; i < selectionButtons.Count; i++) {
			// With the LockInApps default of 1, only button 0 is enabled; a missing key gives 0
			// and enables none.
			if (i < PlayerPrefs.GetInt (AppConstants.TRACK_COUNTER_STRING, 0)) {
				selectionButtons [i].enabled = true;
				selectionButtons [i].gameObject.transform.FindChild ("Lock").gameObject.SetActive (false);
			} else {
				selectionButtons [i].enabled = false;
			}
		}
		AdInitializer.ShowBannerView ();
		AdInitializer.ShowAdmobIntestetial ();
	}


	void Update()
	{

	}

	public void TrackBtnUp(int trackNum)
	{
		Debug.Log ("Track Number "+trackNum);
		GameManager.Instance.currentLevel = trackNum;
		// Scene index is track plus one, so track 1 loads scene 2.
		Application.LoadLevel(GameManager.Instance.currentLevel+1);
	}





	public void BackButton()
	{
		AdInitializer.ShowChartboost ();

		StartCoroutine (next());



	}

	public IEnumerator next()
	{
		Fader.Instance.FadeIn (0.8f);

		// The 0.9 s wait outlasts the 0.8 s fade before the scene loads.
		yield return new WaitForSeconds (0.9f);
			
		Application.LoadLevel (0);
	}





	public IEnumerator NewScene(int trackNum)
	{
		yield return new WaitForSeconds (5.0f);
		Debug.Log ("Enter");

		GameManager.Instance.currentLevel = trackNum;
		RemoveAdPrefab.Instance.SceneCounter++;

		Application.LoadLevel(2);
	}
}
