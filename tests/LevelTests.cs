/*
 * Plays single levels end to end through Play: each test opens a level's scene and drives it with
 * waits, axis input and button presses. It then checks the clock, the win and game-over dialogs,
 * the saved track counter, pausing and the dashboard. Many tests remove the zombie so that its
 * attacks cannot end the level first. Values written to GameManager.Instance or PlayerPrefs after
 * Play.Level act on the level that is already running.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
	[Fact]
	public void TheClockCountsTheLevelsTimeAndTurnsRedForTheLast15Seconds ()
	{
		// After the opening step, level 1 shows 01:29, and 73 seconds later it shows 00:16, still
		// in white.
		Play.Level (1, zombie: false);
		Text timer = Play.Get<Text> ("Timer");
		Assert.Equal ("01:29", timer.text);
		Play.Do ("wait 73");
		Assert.Equal ("00:16", timer.text);
		Assert.Equal (Color.white, timer.color);
		// One more second brings the clock to 00:15, the first value drawn in red.
		Play.Do ("wait 1");
		Assert.Equal ("00:15", timer.text);
		Assert.Equal (Color.red, timer.color);
	}

	[Fact]
	public void ReachingTheThresholdWinsTwoSecondsLaterAdvancingTheLevelAndTheCounter ()
	{
		// The counter is set both before and after loading, so the 4 checked later comes from this
		// win alone.
		PlayerPrefs.SetInt ("trackcounter", 3);
		Play.Level (3);
		PlayerPrefs.SetInt ("trackcounter", 3);
		// Play.Open sets the threshold to 100, and lowering it to 2 makes two kills enough, as the
		// 0/2 label shows.
		GameManager.Instance.LevelThreshold = 2;
		Play.Do ("wait 0.02");
		Assert.Equal ("0/2", Play.Get<Text> ("killed").text);
		// After 0.14 seconds of driving forward, the level is still 3 for 1.9 seconds, and only
		// 0.1 seconds later does it become 4, with the counter going from 3 to 4.
		Play.Do ("axis Vertical 1", "wait 0.14", "axis Vertical 0", "wait 1.9");
		Assert.Equal (3, GameManager.Instance.currentLevel);
		Play.Do ("wait 0.1");
		Assert.Equal (4, GameManager.Instance.currentLevel);
		Assert.Equal (4, PlayerPrefs.GetInt ("trackcounter"));
		Assert.True (Play.Get<AudioSource> ("WinSound").isPlaying);
		Play.Do ("wait 0.4");
		// The win dialog shows 0.4 seconds after the win sound, with its own buttons and none of
		// the game-over or pause ones.
		foreach (string on in new[] { "WinText", "NextButton", "RateUsBtn", "MoreFunBtn", "SupportUsBtn" })
			Assert.NotNull (Play.Find (on));
		foreach (string off in new[] { "GameOverText", "PauseText", "ResumeBtn" })
			Assert.Null (Play.Find (off));
	}

	[Fact]
	public void WinningLevel10OffersNoNextAndKeepsTheCounterAt10 ()
	{
		// On level 10 a win shows no Next button and leaves the counter at 10.
		Play.Level (10);
		PlayerPrefs.SetInt ("trackcounter", 10);
		GameManager.Instance.LevelThreshold = 1;
		Play.Do ("axis Vertical 1", "wait 0.06", "axis Vertical 0", "wait 2.5");
		Assert.NotNull (Play.Find ("WinText"));
		Assert.Null (Play.Find ("NextButton"));
		Assert.Equal (10, PlayerPrefs.GetInt ("trackcounter"));
	}

	[Fact]
	public void RunningOutOfTimeShowsTheGameOverDialogAndFreezesTimeHalfASecondLater ()
	{
		Play.Level (1, zombie: false);
		// At 88.5 seconds there is no dialog yet. By 89.1 the game-over sound plays while time
		// still runs, by 89.4 the dialog is up, and half a second later timeScale is 0.
		Play.Do ("wait 88.5");
		Assert.Null (Play.Find ("GameOverText"));
		Play.Do ("wait 0.6");
		Assert.True (Play.Get<AudioSource> ("GameOverSound").isPlaying);
		Assert.Equal (1, Time.timeScale);
		Play.Do ("wait 0.3");
		Assert.NotNull (Play.Find ("GameOverText"));
		foreach (string off in new[] { "WinText", "PauseText", "ResumeBtn", "NextButton" })
			Assert.Null (Play.Find (off));
		Play.Do ("wait 0.5");
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void NoHealthOrAnEmptyLifeBarEndsTheLevelOnce ()
	{
		Play.Level (1, zombie: false);
		// Zero health and a near-empty life bar hold at the same time, yet standard error shows a
		// single Chartboost line, so the level ends only once.
		GameManager.Instance.PlayerHealth = 0;
		Play.Get<Image> ("playerLife").fillAmount = 0.05f;
		string ads = Play.Errors (() => Play.Do ("wait 1"));
		Assert.Single (System.Text.RegularExpressions.Regex.Matches (ads, "Chartboost"));
		Assert.NotNull (Play.Find ("GameOverText"));

		Play.Level (1, zombie: false);
		// With health left, a bar fill of 0.09 is enough on its own to end the level.
		Play.Get<Image> ("playerLife").fillAmount = 0.09f;
		Play.Do ("wait 1");
		Assert.NotNull (Play.Find ("GameOverText"));
	}

	[Fact]
	public void PauseCollapsesTheMinimapAndShowsThePauseDialogAndResumeRestoresThem ()
	{
		Play.Level (2, zombie: false);
		// Pause shrinks the minimap to zero scale at once, the dialog follows 0.6 seconds later
		// with timeScale 0, and the clock text stays the same for two seconds.
		Play.Do ("press Controller pauseButton");
		Assert.Equal (Vector3.zero, Play.Find ("MiniMapCircle").transform.localScale);
		Play.Do ("wait 0.6");
		Assert.NotNull (Play.Find ("PauseText"));
		Assert.Null (Play.Find ("WinText"));
		Assert.Null (Play.Find ("RateUsBtn"));
		Assert.Equal (0, Time.timeScale);
		Assert.True (Play.Get<Controller> ("Controller").isGamePaused ());
		string paused = Play.Get<Text> ("Timer").text;
		Play.Do ("wait 2");
		Assert.Equal (paused, Play.Get<Text> ("Timer").text);
		// Resume restores the minimap scale, removes the dialog box and lets the clock move again.
		Play.Do ("press Controller resumeBtn");
		Assert.Equal (Vector3.one, Play.Find ("MiniMapCircle").transform.localScale);
		Assert.Null (Play.Find ("DialogBox"));
		Assert.False (Play.Get<Controller> ("Controller").isGamePaused ());
		Play.Do ("wait 1");
		Assert.NotEqual (paused, Play.Get<Text> ("Timer").text);
		// Going to the main menu from pause sets timeScale back to 1.
		Play.Do ("press Controller pauseButton", "wait 0.6", "press Controller mainMenuBtn", "wait 0.02");
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void ReplayReloadsTheSameLevelNextLoadsTheNextAndMainMenuTheMenu ()
	{
		// Play.Level opens scene level + 1, so level 3 is scene 4, replay reloads it, Next loads
		// scene 5 and the main menu is scene 0.
		Play.Level (3);
		GameManager.Instance.LevelThreshold = 1;
		Play.Do ("axis Vertical 1", "wait 0.1", "axis Vertical 0", "wait 3");
		Play.Do ("press Controller replayBtn", "wait 0.02");
		Assert.Equal (4, Application.loadedLevel);
		Assert.Equal (3, GameManager.Instance.currentLevel);

		Play.Do ("axis Vertical 1", "wait 0.1", "axis Vertical 0", "wait 3", "press Controller NextBtn", "wait 0.02");
		Assert.Equal (5, Application.loadedLevel);
		Play.Do ("press Controller mainMenuBtn", "wait 0.02");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void ARewardedVideoRestoresHealthClosesTheDialogAndRearmsTheEnd ()
	{
		Play.Level (1, zombie: false);
		// Zero health has ended the level before the video completes, and the video then gives 25
		// health, closes the dialog and sets timeScale back to 1.
		GameManager.Instance.PlayerHealth = 0;
		Play.Do ("wait 1", "press Controller onRewardedVideoCompleted");
		Assert.Equal (25, GameManager.Instance.PlayerHealth);
		Assert.Null (Play.Find ("DialogBox"));
		Assert.Equal (1, Time.timeScale);
		// The clock runs again, and a second loss of health ends the level again.
		Play.Do ("wait 1");
		Assert.Equal ("01:28", Play.Get<Text> ("Timer").text);
		GameManager.Instance.PlayerHealth = 0;
		Play.Do ("wait 1");
		Assert.NotNull (Play.Find ("GameOverText"));

		Play.Level (1, zombie: false);
		// Once the full time has run out, the video does not help: the clock stays at 00:00 and
		// game over remains.
		Play.Do ("wait 90", "press Controller onRewardedVideoCompleted", "wait 1");
		Assert.Equal ("00:00", Play.Get<Text> ("Timer").text);
		Assert.NotNull (Play.Find ("GameOverText"));
	}

	[Fact]
	public void DashboardButtonsWorkUntilTheLevelIsOver ()
	{
		Play.Level (1, zombie: false);
		Controller controller = Play.Get<Controller> ("Controller");
		// Accel and brake stay on while held and turn off with their Up buttons, and 0.6 seconds
		// after DriveForward all three flags are off and the knob sits at y -0.53.
		Play.Do ("press Controller AccelDown", "press Controller BreakDown");
		Assert.True (controller.isAccelEnabled && controller.isBreakEnabled);
		Play.Do ("press Controller AccelUp", "press Controller BreakUp", "press Controller DriveForward", "wait 0.6");
		Assert.False (controller.isAccelEnabled || controller.isBreakEnabled || controller.isDriveEnabled);
		Assert.Equal (-0.53f, Play.Find ("Nob").transform.localPosition.y, 3);
		// Each SetCurrentCamera press swaps between the two cameras, placing the dashboard at x -8
		// with camera 0 and at x 0 with camera 1.
		Play.Do ("press Controller SetCurrentCamera");
		Assert.True (controller.cameraArray [0].GetComponent<Camera> ().enabled);
		Assert.False (controller.cameraArray [1].GetComponent<Camera> ().enabled);
		Assert.Equal (-8f, Play.Find ("DashBoard").transform.localPosition.x);
		Play.Do ("press Controller SetCurrentCamera");
		Assert.False (controller.cameraArray [0].GetComponent<Camera> ().enabled);
		Assert.Equal (0f, Play.Find ("DashBoard").transform.localPosition.x);

		// After the level ends, these buttons no longer change anything.
		GameManager.Instance.PlayerHealth = 0;
		Play.Do ("wait 1", "press Controller AccelDown", "press Controller DriveForward", "press Controller SetCurrentCamera");
		Assert.False (controller.isAccelEnabled || controller.isDriveEnabled);
		Assert.True (controller.cameraArray [1].GetComponent<Camera> ().enabled);
	}

	[Fact]
	public void HelpSupportFeedbackAndFadeButtons ()
	{
		Play.Level (2, zombie: false);
		Controller controller = Play.Get<Controller> ("Controller");
		// The clock does not move while help is open: two seconds leave it at 01:59, and one
		// second after closing brings it to 01:58.
		Play.Do ("press Controller showHelp", "wait 2");
		Assert.Equal ("01:59", Play.Get<Text> ("Timer").text);
		Assert.True (controller.helpDiag.activeSelf);
		Play.Do ("press Controller closeHelp", "wait 1");
		Assert.Equal ("01:58", Play.Get<Text> ("Timer").text);
		Assert.False (controller.helpDiag.activeSelf);

		Play.Do ("press Controller supportGame");
		Assert.NotNull (Play.Find ("SupportDialog"));
		Play.Do ("press Controller giveDonation");
		Assert.Null (Play.Find ("SupportDialog"));
		Play.Do ("press Controller supportGame", "press Controller noThanksBtn");
		Assert.Null (Play.Find ("SupportDialog"));

		// The store links show up as OpenURL lines on standard error, built from the bundle
		// identifier and the company name.
		string pages = Play.Errors (() => Play.Do ("press Controller rateUsBtn", "press Controller moreFunBtn"));
		Assert.Contains ("OpenURL market://details?id=" + Application.bundleIdentifier, pages);
		Assert.Contains ("OpenURL market://search?q=pub:" + Application.companyName, pages);

		// The fader is fully opaque 0.52 seconds after the fade starts and clear again 1.2 seconds
		// later.
		Play.Do ("press Controller fade", "wait 0.52");
		Image fader = Play.Get<Image> ("Fader");
		Assert.Equal (1f, fader.color.a);
		Play.Do ("wait 1.2");
		Assert.Equal (0f, fader.color.a);
	}
}
