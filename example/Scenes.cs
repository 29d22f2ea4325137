// The game's scenes as the host's scene list: each object that the scripts look up, with the inspector's fields
// filled. The art is blank: objects have no meshes, sprites or sounds.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Fills the engine's scene list by build index: 0 is the menu, 1 the selection, and 2 to 11
	/// run the same Level builder ten times. The list is cleared first, so a second call still
	/// gives twelve scenes, not twenty-four.
	/// </summary>
	public static void Register ()
	{
		Engine.Scenes.Clear ();
		Engine.Scenes.Add (Menu);
		Engine.Scenes.Add (Selection);
		for (int level = 1; level <= 10; level++)
			Engine.Scenes.Add (Level);
		for (int i = 0; i < Engine.Scenes.Count; i++) {
			// A copy for each pass is needed because the lambda would otherwise capture the shared
			// loop variable i, and every scene would print "scene 12", the value i has once the
			// loop ends.
			int n = i;
			System.Action build = Engine.Scenes [n];
			// Wraps each builder so that loading scene 3 prints "scene 3" before any of its
			// objects is made.
			Engine.Scenes [n] = () => { System.Console.WriteLine ("scene " + n); build (); };
		}
	}

	/// <summary>
	/// Makes a named object, optionally under a parent. When a parent is given, x, y and z are
	/// relative to the parent's position.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject (name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}

	/// <summary>
	/// GameObject.Find skips inactive objects, so scripts can reach these only through the fields
	/// they are stored in.
	/// </summary>
	static GameObject Hidden (GameObject go)
	{
		go.SetActive (false);
		return go;
	}

	// 0: the menu, with the background music and the sound settings.
	static void Menu ()
	{
		GameObject music = Obj ("BgSoundController");
		music.AddComponent<BgSoundController> ();
		GameObject first = Obj ("LockInApps");
		first.AddComponent<LockInApps> ();
		first.AddComponent<AppConstants> ();
		// Fields are filled after AddComponent. Engine.Load holds back Awake until the builder
		// returns, so every script already sees them filled when its Awake runs.
		SoundSettings settings = Obj ("SoundSettings").AddComponent<SoundSettings> ();
		settings.SoundSettingDialogue = Obj ("SoundSettingDialogue");
		settings.OnButton = Obj ("On", settings.SoundSettingDialogue);
		settings.OffButton = Obj ("Off", settings.SoundSettingDialogue);
		settings.AudioLisner = music.AddComponent<AudioSource> ();
	}

	// 1: track selection, ten buttons each with a lock.
	static void Selection ()
	{
		SelectionScript selection = Obj ("Selection").AddComponent<SelectionScript> ();
		selection.lockSprite = new Sprite ();
		for (int i = 1; i <= 10; i++) {
			// Tracks stand at x = 1 to 10, and each has a child named Lock.
			GameObject track = Obj ("Track" + i, null, i, 0, 0);
			Obj ("Lock", track);
			// Buttons are added in order, so selectionButtons[0] is Track1 and selectionButtons[9]
			// is Track10.
			selection.selectionButtons.Add (track.AddComponent<Button> ());
		}
		GameObject sound = Obj ("SoundControllerInWholeGame");
		sound.AddComponent<SoundControllerInWholeGame> ().AudioLisner = sound.AddComponent<AudioSource> ();
	}

	// 2 to 11: levels 1 to 10. The whale starts at (0, 5, 0) facing +z, with people ahead of it.
	static void Level ()
	{
		GameObject ui = Obj ("Canvas");
		GameObject dashBoard = Obj ("DashBoard", ui, 0, 0, 6);
		// DashBoard is at (0, 0, 6) under a Canvas at the origin, so the knob's world position is
		// (3.38, 0.28, 12.916002).
		Obj ("Nob", dashBoard, 3.38f, 0.28f, 6.916002f);
		GameObject dialog = Obj ("DialogBox", ui);
		foreach (string name in new[] { "GameOverText", "WinText", "PauseText", "ResumeBtn", "NextButton" })
			Obj (name, dialog);
		foreach (string name in new[] { "WheelFR", "WheelRL", "HelpDialog1", "HelpScreen", "MiniMapCircle", "Pin" })
			Obj (name, ui);
		Obj ("Timer", ui).AddComponent<Text> ();
		Obj ("killed", ui).AddComponent<Text> ();
		Obj ("playerLife", ui).AddComponent<Image> ();
		foreach (string name in new[] { "GameOverSound", "WinSound", "2DController", "Zombieattack" })
			Obj (name).AddComponent<AudioSource> ();

		// The zombie starts 15 units to the whale's -x side, at the same height.
		GameObject zombie = Obj ("Zombie", null, -15, 5, 0);
		Zoombie zoombie = zombie.AddComponent<Zoombie> ();
		Obj ("ZombieBody", zombie).AddComponent<Animation> ();
		zoombie.blood = Hidden (Obj ("ZombieBlood", ui));
		zoombie.slider = Obj ("HealthSlider", ui).AddComponent<Slider> ();

		Controller controller = Obj ("Controller").AddComponent<Controller> ();
		controller.cameraArray = new[] { Obj ("Camera1"), Obj ("Camera2") };
		// Camera1 starts off and Camera2 on, so the second camera, the one with the underwater
		// effect, is the enabled one.
		controller.cameraArray [0].AddComponent<Camera> ().enabled = false;
		controller.cameraArray [1].AddComponent<Camera> ();
		controller.cameraArray [1].AddComponent<UnderwaterEffect> ();
		controller.dashBoard = dashBoard;
		controller.SupportDialog = Hidden (Obj ("SupportDialog", ui));
		controller.RateUsBtn = Obj ("RateUsBtn", dialog);
		controller.MoreFunBtn = Obj ("MoreFunBtn", dialog);
		controller.SupportUsBtn = Obj ("SupportUsBtn", dialog);
		controller.helpDiag = Hidden (Obj ("HelpDiag", ui));

		GameObject player = Obj ("Player", null, 0, 5, 0);
		WhaleController whale = player.AddComponent<WhaleController> ();
		player.AddComponent<Rigidbody> ();
		// A sphere of radius 1 round the whale. Two objects count as touching when their centres
		// are closer than the sum of their radii.
		player.AddComponent<Collider> ().radius = 1;
		player.AddComponent<Animation> ();
		Obj ("God", player);
		// Round the whale's body, so a ray towards the whale meets it first.
		Obj ("PlayerHurt", player).AddComponent<Collider> ().radius = 2;
		whale.blood = Hidden (Obj ("WhaleBlood", ui));
		whale.particleSplash = Hidden (Obj ("particleSplash", player));
		// At full speed the whale swims 16 units a physics step: a person is wider than that.
		for (int i = 1; i <= 5; i++) {
			// The people stand on the whale's line of travel, at z = 50, 100, 150, 200 and 250.
			GameObject person = Obj ("Person" + i, null, 0, 5, 50 * i);
			person.tag = "people";
			person.AddComponent<Collider> ().radius = 9;
			person.AddComponent<bl_MiniMapItem> ();
		}

		GameObject soldier = Obj ("Soldier", null, 30, 5, 0);
		TerrorBehaviour1 terror = soldier.AddComponent<TerrorBehaviour1> ();
		soldier.AddComponent<Status> ();
		soldier.AddComponent<Animation> ();
		soldier.AddComponent<CharacterController> ();
		Obj ("SoldierBody", soldier).AddComponent<Animation> ();
		// The soldier stands 30 units to +x and is given the whale's transform as its target.
		terror.target = player.transform;
		terror.enemyLevel = 2;
		terror.attackwaypoints1 = Path (1);
		terror.attackwaypoints2 = Path (2);
		terror.attackwaypoints3 = Path (3);

		// The attacker starts at height 50, 40 units behind the whale's start. Its three points
		// are at that same height round the origin.
		attack attacker = Obj ("attack", null, 0, 50, -40).AddComponent<attack> ();
		attacker.points = new[] { Obj ("Point1", null, -30, 50, 0).transform, Obj ("Point2", null, 30, 50, 0).transform, Obj ("Point3", null, 0, 50, 40).transform };
		Obj ("Clouds", null, 0, 30, 0).AddComponent<SurroundClouds> ();
	}

	/// <summary>
	/// Gives the two points of path n at x = 30 + 3n. Path 1 is (33, 5, 3) and (33, 5, 9); path 3
	/// is (39, 5, 3) and (39, 5, 9).
	/// </summary>
	static Transform[] Path (int n)
	{
		return new[] { Obj ("Path" + n + "A", null, 30 + 3 * n, 5, 3).transform, Obj ("Path" + n + "B", null, 30 + 3 * n, 5, 9).transform };
	}
}
