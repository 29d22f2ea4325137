/*
 * Runs one level's session from start to end screen. Start resets the shared GameManager flags,
 * looks up scene UI objects by name, picks a countdown length from currentLevel and starts
 * GameTimer once per second. GameTimer and Update watch for the end conditions: time out, health
 * at or below 0, a nearly empty life bar, or enough enemies hit. The canEndLevel flag lets only
 * the first of these end the level. gameOver, gameWin and pauseGame record gameStatus and then
 * call showDialog, which arranges the dialog contents and freezes Time.timeScale. The resume,
 * replay, next, menu and rewarded-video handlers undo that state.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
public class Controller : MonoBehaviour
{
	/// <summary>
	/// Input state read by other scripts. Each toggle handler below changes these only while
	/// isGamePaused is false.
	/// </summary>
	public bool isAccelEnabled, isBreakEnabled, isDriveEnabled;
	bool isFuelReserve;
	public GameObject SupportDialog,RateUsBtn,MoreFunBtn,SupportUsBtn;
	public GameObject[] cameraArray;
	public GameObject dashBoard;
	GameObject dialogBox, gameOverText, winText, pauseText, nextLevelBtn,resumeBtnObj;
	GameObject gameStop;
	public GameObject frontWheel, rareWheel;
    GameObject helpDialog1, level,helpScreen;
	float initialTime;
	float timerTime;
    public float LevelTime;
	float lapTime;
	float seconds, fraction;
	string gameStatus;
	/// <summary>
	/// Set to false by whichever end condition fires first. Only onRewardedVideoCompleted sets it
	/// back to true.
	/// </summary>
	bool canEndLevel;
	// Use this for initialization
	void Start ()
	{
        canEndLevel = true;
		GameManager.Instance.NumOfEnemiesHit = 0;
        GameManager.Instance.PlayerHealth = 50;
		Time.timeScale = 1;
		isAccelEnabled = false;
		isBreakEnabled = false;
		isDriveEnabled = true;
		AudioListener.pause = false;
		
		// The counter starts odd, so the first SetCurrentCamera call makes it 2 and switches to
		// the first camera.
		GameManager.Instance.currentCamera=1;
		GameManager.Instance.countingStatus=false;
		GameManager.Instance.pauseStatus = false;
		GameManager.Instance.gameoverStatus = false;
		GameManager.Instance.startTimer = false;
		GameManager.Instance.numBoxes = 0;
		dashBoard = GameObject.Find ("DashBoard");
		dialogBox = GameObject.Find ("DialogBox");
		gameOverText = GameObject.Find ("GameOverText");
		resumeBtnObj = GameObject.Find ("ResumeBtn");
		winText = GameObject.Find ("WinText");
		pauseText = GameObject.Find ("PauseText");
		frontWheel = GameObject.Find ("WheelFR");
		rareWheel = GameObject.Find ("WheelRL");
		helpDialog1 = GameObject.Find ("HelpDialog1");
		nextLevelBtn = GameObject.Find ("NextButton");
		helpScreen = GameObject.Find ("HelpScreen");
		lapTime = 180f;
		timerTime = 30f;
		isFuelReserve = false;
		GameManager.Instance.isGameStart = false;

		GameManager.Instance.startTimer = true;
		initialTime = Time.timeSinceLevelLoad;
		GameManager.Instance.countingStatus = true;

		GameManager.Instance.isAttackPos = true;
           dialogBox.SetActive(false);

        // Each of levels 1 to 10 has its own countdown in seconds. Any other level keeps the
        // LevelTime value set in the Inspector.
        if (GameManager.Instance.currentLevel == 1)
        {
            LevelTime = 90;
        }
        if (GameManager.Instance.currentLevel == 2)
        {
            LevelTime = 120;
        }
        if (GameManager.Instance.currentLevel == 3)
        {
            LevelTime = 100;
        }
        if (GameManager.Instance.currentLevel == 4)
        {
            LevelTime = 135;
        }
        if (GameManager.Instance.currentLevel == 5)
        {
            LevelTime = 120;
        }
        if (GameManager.Instance.currentLevel == 6)
        {
            LevelTime = 150;
        }
        if (GameManager.Instance.currentLevel == 7)
        {
            LevelTime = 130;
        }
        if (GameManager.Instance.currentLevel == 8)
        {
            LevelTime = 150;
        }
        if (GameManager.Instance.currentLevel == 9)
        {
            LevelTime = 130;
        }
        if (GameManager.Instance.currentLevel == 10)
        {
            LevelTime = 150;
        }
		// The first tick runs at once, so the clock shows one second less straight away. For
		// example, at level 4 it shows 02:14.
		InvokeRepeating("GameTimer", 0, 1);
	}

    void GameTimer()
    {
        if (LevelTime > 0)
        {
            LevelTime--;
        }
        // Splits the remaining seconds into minutes and seconds. For example, 75 becomes 1 and 15,
        // shown as 01:15.
        int minutes = (int)LevelTime / 60;
        int seconds = (int)LevelTime % 60;

        GameObject.Find("Timer").GetComponent<Text>().text = string.Format("{0:00}:{1:00}", minutes, seconds);
        // The timer turns red for the last 15 seconds. The loss fires on the tick that lands
        // on 0, where the clock stays.
        if (LevelTime <= 15 && LevelTime > 0)
        {
            GameObject.Find("Timer").GetComponent<Text>().color = Color.red;

        }
        else if (LevelTime == 0 && canEndLevel)
        {
            canEndLevel = false;
            gameOver();
        }
    }
	// Update is called once per frame
	void Update ()
	{
        
        // Three separate loss checks follow, and each one is guarded by canEndLevel. A health
        // value at or below 0 and a life bar fill under 0.1 both end the level.
        if(GameManager.Instance.PlayerHealth<=0 && canEndLevel)
        {
            canEndLevel = false;
            gameOver();
        }

        if (GameManager.Instance.NumOfEnemiesHit >= GameManager.Instance.LevelThreshold && canEndLevel)
        {
            canEndLevel = false;
            // The win dialog is delayed 2 seconds. canEndLevel is cleared at once, so later frames
            // do not queue more gameWin calls.
            Invoke("gameWin", 2f);
        }
        // Shows progress as hits over threshold, for example "3/10". It is refreshed every frame.
        GameObject.Find("killed").GetComponent<Text>().text = string.Empty + GameManager.Instance.NumOfEnemiesHit + "/" + GameManager.Instance.LevelThreshold;

        if (GameObject.Find("playerLife").GetComponent<Image>().fillAmount < 0.1f && canEndLevel)
        {
            canEndLevel = false;
            gameOver();
        }

        AdInitializer.HideBannerView();
    }

	IEnumerator hideHelpScreen ()
	{
		// Slides the help screen off to the left. In mode 1 the countdown starts and the Boxes
		// object is hidden. In other modes helpDialog1 drops in after 1 second and slides back up
		// 2 seconds later.
		animateDialog (helpScreen, new Vector3 (-8.7f, 0f, 2f));
		GameManager.Instance.pauseStatus = false;
		if (GameManager.Instance.selectedMode == 1)
		{
			GameManager.Instance.startTimer = true;
			GameObject.Find ("Boxes").SetActive (false);
		}
		else
		{
			yield return new WaitForSeconds (1f);	
			animateDialog (helpDialog1,new Vector3(0f,.93f,6f));
			yield return new WaitForSeconds (2f);	
			animateDialog (helpDialog1,new Vector3(0f,2.6f,6f));
		}
	}
	void OnEnable ()
	{
	}
    public void onRewardedVideoCompleted()
    {
        // Health is refilled to 25 only when it has run out. Otherwise the current health is kept.
        if (GameManager.Instance.PlayerHealth <= 0)
        {
            GameManager.Instance.PlayerHealth =25;
        }
        Time.timeScale = 1.0f;
        GameManager.Instance.startTimer = true;
        GameManager.Instance.gameoverStatus = false;
        GameManager.Instance.countingStatus = true;
        // Clearing gameStatus means a later replayBtn does not decrement currentLevel.
        gameStatus = null;

        winText.SetActive(true);
        pauseText.SetActive(true);
        resumeBtnObj.SetActive(true);

        nextLevelBtn.SetActive(true);
      
        dialogBox.SetActive(false);
        GameObject.Find ("MiniMapCircle").transform.localScale = new Vector3(1f,1f,1f);
        // Re-arming lets every end condition fire again after the player continues.
        canEndLevel = true;
    }
	public void pauseButton ()
	{
		// A zero scale hides the minimap while the dialog is up. resumeBtn restores it to 1.
		GameObject.Find ("MiniMapCircle").transform.localScale = new Vector3(0f,0f,0f);
		pauseGame ();
        AdInitializer.ShowAdmobIntestetial();
        if (!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
		{
		}
	}

	void AccelDown ()
	{
		if (!isGamePaused ())
		{
			isAccelEnabled = true;
		}
	}

	void AccelUp ()
	{
		if (!isGamePaused ())
		{
			isAccelEnabled = false;
		}
	}

	void BreakDown ()
	{
		if (!isGamePaused ())
		{
			isBreakEnabled = true;
		}
	}

	void BreakUp ()
	{
		if (!isGamePaused ())
		{
			isBreakEnabled = false;
		}
	}

	void DriveForward ()
	{
		if (!isGamePaused ())
		{
			// Flips between forward and reverse. It bounces the "Nob" object to the upper local
			// position for forward and the lower one for reverse over 0.5 seconds.
			isDriveEnabled = !isDriveEnabled;
			if (isDriveEnabled)
			{
				iTween.MoveTo (GameObject.Find ("Nob"), iTween.Hash ("position", new Vector3 (3.38f, 0.28f, 6.916002f), "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .5f));
			} else
			{
				iTween.MoveTo (GameObject.Find ("Nob"), iTween.Hash ("position", new Vector3 (3.38f, -0.53f, 6.916002f), "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .5f));
			}
		}
	}

	void SetCurrentCamera ()
	{
		if (!isGamePaused ())
		{
			// Even counts enable the first camera and move the dashboard to x = -8. Odd counts
			// enable the second camera and move the dashboard to x = 0.
			GameManager.Instance.currentCamera++;

			if (GameManager.Instance.currentCamera % 2 == 0)
			{
				cameraArray [0].GetComponent<Camera> ().enabled = true;
				cameraArray [1].GetComponent<Camera> ().enabled = false;

				dashBoard.transform.localPosition = new Vector3 (-8f, 0f, 6f);
			} else if (GameManager.Instance.currentCamera % 2 == 1)
			{
				cameraArray [0].GetComponent<Camera> ().enabled = false;
				cameraArray [1].GetComponent<Camera> ().enabled = true;
				dashBoard.transform.localPosition = new Vector3 (0f, 0f, 6f);
			}
		}
	}

	void DriveBack ()
	{
		isDriveEnabled = false;
	}

	void gameOver ()
	{
		GameObject.Find ("MiniMapCircle").transform.localScale = new Vector3(0f,0f,0f);
		GameManager.Instance.startTimer = false;
		GameManager.Instance.gameoverStatus = true;
		GameManager.Instance.countingStatus=false;
		// gameStatus must be set before showDialog, because showDialog picks its layout from it.
		gameStatus = "gameover";
		GameObject.Find ("GameOverSound").GetComponent<AudioSource> ().Play ();
		showDialog ();
		AdInitializer.ShowChartboost ();
	}

	void gameWin ()
	{
		Debug.Log ("GameWin");
		gameStatus = "win";
		GameObject.Find ("MiniMapCircle").transform.localScale = new Vector3(0f,0f,0f);
		GameManager.Instance.gameoverStatus = true;
		GameObject.Find ("WinSound").GetComponent<AudioSource> ().Play ();
		// currentLevel is advanced before the dialog is built. showDialog, replayBtn and NextBtn
		// all rely on this.
		GameManager.Instance.currentLevel++;
        // Stored progress rises by at most one per win and is capped at 10. For example, with a
        // stored 3, winning level 3 makes currentLevel 4, which is above 3, so 4 is saved.
        // Replaying level 2 afterwards gives 3, which is not above 4, so nothing changes.
        int trackCounter = PlayerPrefs.GetInt(AppConstants.TRACK_COUNTER_STRING, 0);
        if (trackCounter < 10 && GameManager.Instance.currentLevel > trackCounter)
        {
            trackCounter++;
            PlayerPrefs.SetInt(AppConstants.TRACK_COUNTER_STRING, trackCounter);
        }
		showDialog ();
		AdInitializer.ShowAdmobIntestetial ();
	}

	void pauseGame ()
	{
		GameObject.Find ("MiniMapCircle").transform.localScale = new Vector3(0f,0f,0f);
		GameManager.Instance.pauseStatus = true;
		gameStatus = "pause";
		showDialog ();
	}

	void showDialog ()
	{
		if (gameStatus == "gameover")
		{
			winText.SetActive (false);
			pauseText.SetActive (false);
			resumeBtnObj.SetActive (false);
			nextLevelBtn.SetActive (false);
			gameOverText.SetActive (true);
			hideFeedBackBtn ();
			StartCoroutine (ShowEndDialog ());

		} else if (gameStatus == "win")
		{
			gameOverText.SetActive (false);
			pauseText.SetActive (false);
			resumeBtnObj.SetActive (false);
			winText.SetActive (true);
			nextLevelBtn.SetActive (true);
			showFeedBackBtn ();
			Debug.Log ("Current Level " + GameManager.Instance.currentLevel);
			// A value of 11 means level 10 was just won, so the next-level button is hidden.
			if (GameManager.Instance.currentLevel == 11)
			{
				nextLevelBtn.SetActive (false);
			}
			StartCoroutine (ShowEndDialog ());
		} else if (gameStatus == "pause")
		{
			winText.SetActive (false);
			gameOverText.SetActive (false);
			nextLevelBtn.SetActive (false);
			hideFeedBackBtn ();
			StartCoroutine (ShowPauseDialog ());

		}
	}

	IEnumerator ShowEndDialog ()
	{
		// The end dialog appears after 0.3 seconds and time freezes 0.5 seconds later.
		// WaitForSeconds uses scaled time, so both waits finish while timeScale is still 1.
		yield return new WaitForSeconds (.3f);
		dialogBox.SetActive (true);
		StartCoroutine (pause());
	}
	/// <summary>
	/// Sets timeScale to 0 after 0.5s. Only the win and loss dialogs reach this. The pause dialog
	/// uses ShowPauseDialog, which freezes time as the dialog appears.
	/// </summary>
	IEnumerator pause()
	{
		yield return new WaitForSeconds (.5f);
		Time.timeScale = 0;
	}
	IEnumerator ShowPauseDialog ()
	{
		yield return new WaitForSeconds (.5f);
		dialogBox.SetActive (true);
		Time.timeScale = 0;
	}
	public void hideFeedBackBtn ()
	{
		// From level 2 on, these buttons are hidden on loss and pause and shown on a win. At level
		// 1 they are left as they are.
		if (GameManager.Instance.currentLevel >= 2)
		{
			RateUsBtn.SetActive (false);
			MoreFunBtn.SetActive (false);
			SupportUsBtn.SetActive (false);
		}
	}
	public void showFeedBackBtn ()
	{
		if (GameManager.Instance.currentLevel >= 2)
		{
			RateUsBtn.SetActive (true);
			MoreFunBtn.SetActive (true);
			SupportUsBtn.SetActive (true);
		}
	}

	/// <summary>
	/// Clears only pauseStatus, not gameoverStatus. It therefore restores play after a pause, not
	/// after an end screen.
	/// </summary>
	public void resumeBtn ()
	{
		GameManager.Instance.pauseStatus = false;
		Time.timeScale = 1;
		GameObject.Find ("MiniMapCircle").transform.localScale = new Vector3(1f,1f,1f);
		AudioListener.pause = false;
		dialogBox.SetActive (false);
		
	}

	public void mainMenuBtn ()
	{
		// Time.timeScale is global and survives scene loads. It is reset here so the menu does not
		// open frozen.
		Time.timeScale = 1;
		Application.LoadLevel (0);
		AdInitializer.ShowAdmobIntestetial ();
		
	}

	public void replayBtn ()
	{
		if (gameStatus == "win")
		{
			// A win has already advanced currentLevel, so it is stepped back and the reloaded
			// scene gets the same level's settings.
			GameManager.Instance.currentLevel--;
		}
		Application.LoadLevel (Application.loadedLevel);
		AdInitializer.ShowChartboost ();
	}

	public void NextBtn ()
	{
		// The load uses the already advanced level. For example, after winning level 1,
		// currentLevel is 2 and build index 3 is loaded.
		Application.LoadLevel (GameManager.Instance.currentLevel + 1);
	}

	void resetFinalDialog ()
	{
		winText.SetActive (true);
		gameOverText.SetActive (true);
		pauseText.SetActive (true);
		nextLevelBtn.SetActive (true);
	}

	public bool isGamePaused ()
	{
		if (GameManager.Instance.pauseStatus || GameManager.Instance.gameoverStatus)
		{
			return true;
		}
		return false;
	}

	IEnumerator loadBoxes (int num)
	{
		Debug.Log ("Box number " + num);
		// Hides the collected box named "Box" plus num, then counts it.
		GameObject.Find ("Box" + num).SetActive (false);

		GameManager.Instance.numBoxes++;
		GameObject.Find ("BoxSound").GetComponent<AudioSource> ().Play ();
		// On the third box the count resets and HelpDialog2 is shown for 2 seconds. Then the
		// countdown starts and initialTime is reset.
		if (GameManager.Instance.numBoxes == 3)
		{
			GameManager.Instance.numBoxes = 0;
			animateDialog (GameObject.Find ("HelpDialog2"), new Vector3 (0f, .93f, 6f));
			yield return new WaitForSeconds (2f);
			animateDialog (GameObject.Find ("HelpDialog2"), new Vector3 (0f, 2.6f, 6f));
			GameManager.Instance.startTimer = true;
			initialTime = Time.timeSinceLevelLoad;
			GameManager.Instance.countingStatus = true;
		}
	}

	IEnumerator showNotification (GameObject gameObj)
	{

		// Slides the object in to x = 0, then back out to x = -8 after 2 seconds.
		animateDialog (gameObj, new Vector3 (0, 0f, 6f));
		yield return new WaitForSeconds (2f);
		animateDialog (gameObj, new Vector3 (-8f, 0f, 6f));
	}

	void animateDialog (GameObject gameObj, Vector3 points)
	{
		// Moves in local space with a bouncing ease over 0.5 seconds. Every slide in this class
		// uses it.
		iTween.MoveTo (gameObj, iTween.Hash ("position", points, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .5f));
	}

	void stopEnvironment ()
	{
		Debug.Log ("Stop Environment called!");
		
		// Runs as the iTween completion callback from showDialogafterwait, so time freezes only
		// after the dialog has finished sliding in.
		Time.timeScale = 0;
		if (gameStatus == "pause")
		{
			if (!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
			{
			}
		} else
		{
			if (!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
			{
			}
		}
	}
	void resumeEnvironment ()
	{		
		Time.timeScale = 1;
	}

	void levelMapIndicator ()
	{
		GameManager.Instance.ZoomInOutModifier(GameObject.Find("Pin"),.5f,40f,1f,40f);
	}

	IEnumerator showDialogafterwait ()
	{

		// A pause shows the dialog at once. Other states wait 3 seconds before dialogBox slides to
		// the origin.
		if (gameStatus == "pause")
		{
			yield return new WaitForSeconds (0);
		} else
		{
			yield return new WaitForSeconds (3);
		}
		iTween.MoveTo (dialogBox, iTween.Hash ("position", new Vector3 (0f, 0f, 0f), "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", .5f, "onComplete", "stopEnvironment", "oncompletetarget", gameObject));
	}
	void OnApplicationPause (bool pauseStatus)
	{
	}
	public void rateUsBtn(){
		// Opens the store page for this app's bundle identifier.
		Application.OpenURL ("market://details?id=" + Application.bundleIdentifier);
	}
	public void moreFunBtn(){
		// Opens a store search for apps from the same publisher name.
		Application.OpenURL ("market://search?q=pub:" + Application.companyName);
	}
	public void supportGame()
    {
        SupportDialog.SetActive(true);
    }
	public void giveDonation()
    {
        SupportDialog.SetActive(false);
    }

    public void noThanksBtn()
    {
        SupportDialog.SetActive(false);
    }

    public IEnumerator fade()
    {
        // Calls FadeIn with 0.5 and waits 0.6 seconds, then calls FadeOut with 1 and waits 1
        // second.
        Fader.Instance.FadeIn(.5f);

        yield return new WaitForSeconds(.6f);

        Fader.Instance.FadeOut(1f);          

        yield return new WaitForSeconds(1f);
    }

    public GameObject helpDiag;
    public void showHelp()
    {
        GameObject.Find("MiniMapCircle").transform.localScale = new Vector3(0f, 0f, 0f);
        // Freezes time and hides the minimap while help is open. closeHelp restores both.
        Time.timeScale = 0;
        helpDiag.SetActive(true);
    }
    public void closeHelp()
    {
        GameObject.Find("MiniMapCircle").transform.localScale = new Vector3(1f, 1f, 1f);
        Time.timeScale = 1;
        helpDiag.SetActive(false);
    }


	
}
