/*
 * Tests the menu (scene 0) and track selection (scene 1). It covers first-run defaults in
 * PlayerPrefs, the sound setting and how the next scene applies it, and the background music
 * object that outlives scene loads. It also covers track locks and the timed moves from selection
 * to other scenes. Engine.Load changes scenes without Engine.Reset, so saved values and surviving
 * objects carry over within a test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void FirstRunWritesDefaultsOnceAndALaterStartKeepsSavedValues ()
	{
		// A first start saves a track counter of 1, ads not removed, the third tyre as the string
		// False, 250 fuel and zero money.
		Play.Open (0);
		Assert.Equal (1, PlayerPrefs.GetInt (AppConstants.TRACK_COUNTER_STRING));
		Assert.False (PlayerPrefsX.GetBool (AppConstants.REMOVE_ADS, true));
		Assert.Equal ("False", PlayerPrefs.GetString (AppConstants.THIRD_TYRE));
		Assert.Equal (250f, PlayerPrefs.GetFloat (AppConstants.Fuelvalue));
		Assert.Equal (0f, PlayerPrefs.GetFloat (AppConstants.Moneyprefix, -1));
		// Loading scene 0 again keeps the saved 4, so the defaults do not overwrite an existing
		// value.
		PlayerPrefs.SetInt (AppConstants.TRACK_COUNTER_STRING, 4);
		Engine.Load (0);
		Engine.Step ();
		Assert.Equal (4, PlayerPrefs.GetInt (AppConstants.TRACK_COUNTER_STRING));
	}

	[Fact]
	public void SoundToggleFlipsButtonsMusicAndSavedValueAndTheNextSceneAppliesIt ()
	{
		Play.Open (0);
		GameObject dialog = Play.Get<SoundSettings> ("SoundSettings").SoundSettingDialogue;
		Assert.Null (Play.Find ("SoundSettingDialogue"));
		Play.Do ("press SoundSettings SettingButtonOnClick");
		Assert.True (dialog.activeSelf);
		// The first toggle hides On, shows Off, disables the music and saves SoundOn as 1, and the
		// second toggle reverses all of this with SoundOn set to 0.
		Play.Do ("press SoundSettings SoundOnOffButtonOnClick");
		Assert.Null (Play.Find ("On"));
		Assert.NotNull (Play.Find ("Off"));
		Assert.False (Play.Get<AudioSource> ("BgSoundController").enabled);
		Assert.Equal (1, PlayerPrefs.GetInt ("SoundOn"));
		Play.Do ("press SoundSettings SoundOnOffButtonOnClick");
		Assert.NotNull (Play.Find ("On"));
		Assert.Null (Play.Find ("Off"));
		Assert.True (Play.Get<AudioSource> ("BgSoundController").enabled);
		Assert.Equal (0, PlayerPrefs.GetInt ("SoundOn"));
		// A third toggle turns music off again before Done, and scene 1 then starts with its own
		// sound source disabled.
		Play.Do ("press SoundSettings SoundOnOffButtonOnClick", "press SoundSettings DoneButtonOnClick");
		Assert.False (dialog.activeSelf);

		Engine.Load (1);
		Assert.False (Play.Get<AudioSource> ("SoundControllerInWholeGame").enabled);
	}

	[Fact]
	public void OneBackgroundMusicSurvivesSceneLoadsAndASecondCopyIsDestroyed ()
	{
		Play.Open (0);
		GameObject music = Play.Find ("BgSoundController");
		// Renaming the first music object lets the later Find show whether any new
		// BgSoundController copy remains.
		music.name = "FirstMusic";
		Engine.Load (1);
		Play.Do ("wait 0.02");
		Assert.True (music);
		// Coming back to scene 0 leaves the first music object alive, no other copy present, and
		// Instance pointing at the first.
		Play.Do ("press Selection BackButton", "wait 1");
		Assert.Equal (0, Application.loadedLevel);
		Assert.True (music);
		Assert.Null (Play.Find ("BgSoundController"));
		Assert.Same (music, BgSoundController.Instance.gameObject);
	}

	[Fact]
	public void OnlyTracksBelowTheCounterAreUnlockedAndATrackLoadsItsLevel ()
	{
		Play.Open (0);
		Engine.Load (1);
		Play.Do ("wait 0.02");
		// With the default counter of 1, Track1 is unlocked and enabled, while Track2 is locked
		// and disabled.
		Assert.False (Play.Find ("Track1").transform.FindChild ("Lock").gameObject.activeSelf);
		Assert.True (Play.Get<Button> ("Track1").enabled);
		Assert.True (Play.Find ("Track2").transform.FindChild ("Lock").gameObject.activeSelf);
		Assert.False (Play.Get<Button> ("Track2").enabled);
		Play.Do ("press Selection TrackBtnUp 3", "wait 0.02");
		Assert.Equal (3, GameManager.Instance.currentLevel);
		Assert.Equal (4, Application.loadedLevel);
	}

	[Fact]
	public void BackFadesInBeforeTheMenuAndNewSceneWaitsFiveSecondsCountingTheScene ()
	{
		Play.Open (1);
		// Back fades in first: at 0.86 seconds scene 1 is still loaded with the fader nearly
		// opaque, and 0.06 seconds later the menu is loaded.
		Play.Do ("press Selection BackButton", "wait 0.86");
		Assert.Equal (1, Application.loadedLevel);
		Assert.True (Play.Get<Image> ("Fader").color.a > 0.99f);
		Play.Do ("wait 0.06");
		Assert.Equal (0, Application.loadedLevel);

		Play.Open (1);
		int scenes = RemoveAdPrefab.Instance.SceneCounter;
		// NewScene 5 waits five seconds, then loads scene 2 with level 5 and adds one to
		// SceneCounter.
		Play.Do ("press Selection NewScene 5", "wait 4.9");
		Assert.Equal (1, Application.loadedLevel);
		Play.Do ("wait 0.2");
		Assert.Equal (2, Application.loadedLevel);
		Assert.Equal (5, GameManager.Instance.currentLevel);
		Assert.Equal (scenes + 1, RemoveAdPrefab.Instance.SceneCounter);
	}
}
