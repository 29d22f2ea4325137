/*
 * Tests the whale and the other actors of level 1, mostly with the zombie removed. They cover
 * steering, depth, swim and jump clips, kills, the zombie's timed attacks, the soldier's commands,
 * the attacker's wandering, the clouds, the map pin and the ad calls. Playing passes the actor's
 * Animation.IsPlaying to Any, so it is true when any one of the named clips runs. That lets a
 * check accept any of several clips where more than one may play.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
	static bool Playing (string name, params string[] clips)
	{
		return clips.Any (Play.Get<Animation> (name).IsPlaying);
	}

	[Fact]
	public void TheWhaleSteersDrivesSplashesRunsJumpsAndChangesDepthWithinLimits ()
	{
		Play.Level (1, zombie: false);
		Transform whale = Play.Find ("Player").transform;
		// Holding up for three seconds stops the whale at a height of 12, and holding down for
		// three seconds stops it at 3.
		Play.Do ("press Player btnUPPressed", "wait 3");
		Assert.Equal (12f, whale.position.y, 3);
		Play.Do ("press Player btnUPRelease", "press Player btnDownPressed", "wait 3", "press Player btnDownRelease");
		Assert.Equal (3f, whale.position.y, 3);

		// Forward and right input move the whale toward positive z and x and show a splash, which
		// is gone 0.02 seconds after the input stops.
		Play.Do ("axis Vertical 0.5", "axis Horizontal 1", "wait 0.1");
		Assert.True (whale.position.z > 0 && whale.position.x > 0);
		Assert.NotNull (Play.Find ("particleSplash"));
		Play.Do ("axis Vertical 0", "axis Horizontal 0", "wait 0.02");
		Assert.Null (Play.Find ("particleSplash"));

		// RunPlayer starts Slow Swim, which turns into Medium Swim within 0.4 seconds.
		Play.Do ("press Player RunPlayer", "wait 0.02");
		Assert.True (Playing ("Player", "Slow Swim"));
		Play.Do ("wait 0.4");
		Assert.True (Playing ("Player", "Medium Swim"));

		// A second jump while one lasts is ignored: had it started, its end would cut the third short.
		Play.Do ("press Player Jump", "wait 0.5", "press Player Jump", "wait 0.6");
		Assert.True (Playing ("Player", "Medium Swim"));
		// Pressing RunPlayer during a jump does not replace the Jump clip.
		Play.Do ("press Player Jump", "wait 0.5", "press Player RunPlayer", "wait 0.02");
		Assert.True (Playing ("Player", "Jump"));
	}

	[Fact]
	public void ThePersonTheWhaleTouchesLeavesTheMapAndCountsAKill ()
	{
		Play.Level (1, zombie: false);
		GameObject person = Play.Find ("Person1");
		bl_MiniMapItem item = person.GetComponent<bl_MiniMapItem> ();
		// A 0.06-second push forward reaches Person1, destroying it and its minimap item while
		// Person2 remains, and starts the kill sound and blood.
		Play.Do ("axis Vertical 1", "wait 0.06", "axis Vertical 0");
		Assert.False (person);
		Assert.False (item);
		Assert.NotNull (Play.Find ("Person2"));
		Assert.True (Play.Get<AudioSource> ("2DController").isPlaying);
		Assert.NotNull (Play.Find ("WhaleBlood"));
		// The kill label updates one step later, counting against the threshold of 100 that
		// Play.Open sets, and the blood is gone within three seconds.
		Play.Do ("wait 0.02");
		Assert.Equal ("1/100", Play.Get<Text> ("killed").text);
		Play.Do ("wait 3");
		Assert.Null (Play.Find ("WhaleBlood"));
	}

	[Fact]
	public void TheZombieWalksUpAttacksOnceASecondAndWalksNoMore ()
	{
		Play.Level (1);
		Transform zombie = Play.Find ("Zombie").transform;
		// The zombie walks in without doing harm for four seconds, and by 5.2 seconds its first
		// hit takes 50 health down to 45, with the slider, attack clip, sound and blood to match.
		Play.Do ("wait 4");
		Assert.Equal (50, GameManager.Instance.PlayerHealth);
		Assert.True (zombie.position.x > -8);
		Play.Do ("wait 1.2");
		Assert.Equal (45, GameManager.Instance.PlayerHealth);
		Assert.Equal (45f, Play.Get<Slider> ("HealthSlider").value);
		Assert.True (Playing ("ZombieBody", "attack1"));
		Assert.True (Play.Get<AudioSource> ("Zombieattack").isPlaying);
		Assert.NotNull (Play.Find ("ZombieBlood"));
		Vector3 reached = zombie.position;
		// There is no new hit 0.6 seconds later and the blood is gone, the next hit lands within
		// 0.4 seconds more, and the zombie does not move once it attacks.
		Play.Do ("wait 0.6");
		Assert.Equal (45, GameManager.Instance.PlayerHealth);
		Assert.Null (Play.Find ("ZombieBlood"));
		Play.Do ("wait 0.4");
		Assert.Equal (40, GameManager.Instance.PlayerHealth);
		Assert.Equal (reached, zombie.position);
	}

	[Fact]
	public void TheSoldierTurnsAndShootsThenBreaksOffAlongAPathToItsEnd ()
	{
		Play.Level (1, zombie: false);
		Transform soldier = Play.Find ("Soldier").transform;
		// After setAttack the soldier faces negative x and shoots, and within 30 seconds it has
		// run or walked to a path end at x 33, 36 or 39 and z near 9, where it stays.
		Play.Do ("press Soldier setAttack", "wait 1");
		Assert.True (soldier.forward.x < -0.99f);
		Assert.True (Playing ("Soldier", "ShootForward"));
		Play.Do ("wait 30");
		Assert.True (Playing ("Soldier", "Run2", "Walking2"));
		Vector3 end = soldier.position;
		Assert.Contains (new[] { 33f, 36f, 39f }, x => System.Math.Abs (x - end.x) < 0.1f);
		Assert.Equal (9f, end.z, 0.15f);
		Play.Do ("wait 1");
		Assert.Equal (end, soldier.position);
	}

	[Fact]
	public void TheSoldierLooksAroundOrFreezesOnCommand ()
	{
		Play.Level (1, zombie: false);
		// Command 4 plays one of three look-around clips, and command 5 disables both the
		// behaviour and the Animation.
		Play.Do ("press Soldier doCommand 4", "wait 0.3");
		Assert.True (Playing ("Soldier", "LookAround2", "SitdownLookAround", "IdleSitdownOnce"));
		Play.Do ("press Soldier doCommand 5");
		Assert.False (Play.Get<TerrorBehaviour1> ("Soldier").enabled);
		Assert.False (Play.Get<Animation> ("Soldier").enabled);
	}

	[Fact]
	public void AHitSoldierMovesOnInjuredAndADeadOneStops ()
	{
		Play.Level (1, zombie: false);
		TerrorBehaviour1 terror = Play.Get<TerrorBehaviour1> ("Soldier");
		// At 90 hp, command 1 plays InjuryRun, and a hit holds the soldier in HittedStand at speed
		// 0 for under a second before it runs on at speed 2.
		Play.Get<Status> ("Soldier").hp = 90;
		Play.Do ("press Soldier doCommand 1", "wait 0.1");
		Assert.True (Playing ("Soldier", "InjuryRun"));
		Play.Do ("press Soldier HittedAction");
		Assert.True (Playing ("Soldier", "HittedStand"));
		Assert.Equal (0f, terror.moveSpeed);
		Play.Do ("wait 1");
		Assert.True (Playing ("Soldier", "InjuryRun"));
		Assert.Equal (2f, terror.moveSpeed);

		// Death disables the CharacterController at once, and by 0.6 seconds the body plays Death,
		// with the behaviour and Animation disabled and the position fixed.
		Play.Do ("press Soldier DeadAction");
		Assert.False (Play.Get<CharacterController> ("Soldier").enabled);
		Vector3 fallen = terror.transform.position;
		Play.Do ("wait 0.6");
		Assert.True (Playing ("SoldierBody", "Death"));
		Assert.False (terror.enabled || Play.Get<Animation> ("Soldier").enabled);
		Assert.Equal (fallen, terror.transform.position);
	}

	[Fact]
	public void APausedSoldierStandsForThePauseThenGoesOn ()
	{
		Play.Level (1, zombie: false);
		TerrorBehaviour1 terror = Play.Get<TerrorBehaviour1> ("Soldier");
		Play.Do ("press Soldier doCommand 1", "wait 0.1");
		float speed = terror.moveSpeed;
		// A pause of 1 holds the soldier's position with the Animation disabled for 0.9 seconds,
		// and by 1.1 seconds it moves again at its earlier speed.
		Play.Do ("press Soldier SetPauseAnimation 1");
		Vector3 paused = terror.transform.position;
		Play.Do ("wait 0.9");
		Assert.Equal (paused, terror.transform.position);
		Assert.False (Play.Get<Animation> ("Soldier").enabled);
		Play.Do ("wait 0.2");
		Assert.True (Play.Get<Animation> ("Soldier").enabled);
		Assert.True (speed > 0 && terror.moveSpeed == speed);
		Assert.NotEqual (paused, terror.transform.position);
	}

	[Fact]
	public void TheAttackerMovesEachFrameAndHeadsForARandomPointAfterOneSecondThenEveryThree ()
	{
		Play.Level (1, zombie: false);
		Transform mover = Play.Find ("attack").transform;
		attack attacker = mover.GetComponent<attack> ();
		Vector3 before = mover.position;
		// A single 0.02-second step moves the attacker exactly one unit.
		Play.Do ("wait 0.02");
		Assert.Equal (1f, Vector3.Distance (before, mover.position), 3);
		// The first target is picked after one second and the next one three seconds later, each
		// is one of the points, and the attacker faces it.
		for (int pick = 0; pick < 2; pick++) {
			Play.Do (pick == 0 ? "wait 1" : "wait 3");
			Assert.Contains (attacker.target, attacker.points.Select (p => p.position));
			Assert.True (Vector3.Dot (mover.forward, (attacker.target - mover.position).normalized) > 0.999f);
		}
	}

	[Fact]
	public void CloudsFollowGodAcrossAtTheirOwnHeight ()
	{
		Play.Level (1, zombie: false);
		// The clouds take God's x and z and keep y at 30.
		Play.Do ("axis Vertical 0.5", "axis Horizontal 1", "wait 0.5");
		Vector3 god = Play.Find ("God").transform.position, clouds = Play.Find ("Clouds").transform.position;
		Assert.True (god.x > 0);
		Assert.Equal (new Vector3 (god.x, 30, god.z), clouds);
	}

	[Fact]
	public void TheLevelMapPinScalesThereAndBackWithoutEnd ()
	{
		Play.Level (1, zombie: false);
		Transform pin = Play.Find ("Pin").transform;
		// After levelMapIndicator, the pin's x scale alternates between 40 and 1 every half
		// second, while y stays 1.
		Play.Do ("press Controller levelMapIndicator");
		foreach (float x in new[] { 40f, 1f, 40f, 1f }) {
			Play.Do ("wait 0.5");
			Assert.Equal (x, pin.localScale.x, 0);
			Assert.Equal (1f, pin.localScale.y);
		}
	}

	[Fact]
	public void RemoveAdsIsSavedAsTrueAndTheAdCallsReachTheAdServices ()
	{
		Play.Open (0);
		Assert.False (PlayerPrefsX.GetBool ("cts_unlock_remove_ads"));
		GameManager.Instance.remove_ads ();
		Assert.True (PlayerPrefsX.GetBool ("cts_unlock_remove_ads"));

		// Even after remove_ads, standard error shows a banner and then an interstitial on
		// selection, and a Chartboost ad on returning to the menu.
		string ads = Play.Errors (() => {
			Engine.Load (1);
			Play.Do ("wait 0.02", "press Selection BackButton", "wait 1", "wait 0.02");
		});
		Assert.Contains ("Ad: banner shown\nAd: interstitial shown", ads);
		Assert.Contains ("Ad: Chartboost shown", ads);
		Play.Level (1, zombie: false);
		// Pausing a level shows an interstitial and hides the banner.
		ads = Play.Errors (() => Play.Do ("press Controller pauseButton", "wait 0.02"));
		Assert.Contains ("Ad: interstitial shown", ads);
		Assert.Contains ("Ad: banner hidden", ads);
	}
}
