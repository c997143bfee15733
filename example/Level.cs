// The host's part, shared by the example and the tests: builds the ad mediation and a level's
// objects as the scripts find them (engine scenes are not written), and plays the level.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the objects that Play drives; only Build fills these fields, so Play must run on the Level
/// that Build returned.
/// </summary>
public class Level
{
	public GameObject controller;
	public GameObject player;
	public JoystickCircle joystick;
	public TerrorBehaviour1[] enemies;
	public AutoType intro;
	/// <summary>
	/// The last status line RunUntil logged, so a frame logs only when health or the kill text
	/// changes; it starts null, so the first status always prints.
	/// </summary>
	string shown;

	/// <summary>
	/// The position is set after parenting, so x, y and z are offsets from parent when one is
	/// given, and world coordinates when none is.
	/// </summary>
	public static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent;
		obj.transform.localPosition = new Vector3(x, y, z);
		return obj;
	}

	/// <summary>
	/// A source with no clip plays nothing, so each gets a blank clip to play.
	/// </summary>
	static AudioSource Sound(GameObject obj)
	{
		AudioSource source = obj.AddComponent<AudioSource>();
		source.clip = new AudioClip();
		return source;
	}

	/// <summary>
	/// Stores the list that ConsoliAds.ShowAd takes in turn, and failOver, which is tried when the
	/// chosen network answers false.
	/// </summary>
	static CAScene Scene(SceneTypes sceneType, bool skipFirst, AdNetworkType failOver, params AdNetworkType[] adNetworkList)
	{
		CAScene scene = new CAScene();
		scene.sceneType = sceneType;
		scene.skipFirst = skipFirst;
		scene.failOver = failOver;
		scene.adNetworkList = adNetworkList;
		return scene;
	}

	// The pause dialog skips its first ad; the end of a level shows one each time.
	public static ConsoliAds BuildAds()
	{
		ConsoliAds ads = Make("ConsoliAds").AddComponent<ConsoliAds>();
		ads.appKey = "consoliads-app-key";
		ads.heyzapAppKey = "heyzap-app-key";
		ads.startAppKey = "startapp-app-key";
		ads.revmobAppIds = new Dictionary<string, string>();
		ads.revmobAppIds["Android"] = "revmob-app-id";
		ads.packageName = "com.example.animalcharge";
		ads.asMoreAppsURL = "market://search?q=pub:Example";
		ads.admobBanner = true;
		// For LevelEnd, with two networks listed, the first call picks 0 % 2 = 0, CAINTERSTITIAL,
		// the second REVMOBVIDEO, and the third CAINTERSTITIAL again.
		ads.adScenes = new CAScene[]
		{
			Scene(SceneTypes.PauseGame, true, AdNetworkType.HEYZAPINTERSTITIAL, AdNetworkType.STARTAPPINTERSTITIAL, AdNetworkType.HEYZAPVIDEO, AdNetworkType.REVMOBREWARDEDVIDEO),
			Scene(SceneTypes.LevelEnd, false, AdNetworkType.HEYZAPINTERSTITIAL, AdNetworkType.CAINTERSTITIAL, AdNetworkType.REVMOBVIDEO)
		};
		return ads;
	}

	// The player stands at the origin facing +z, with as many enemies ahead as the level's
	// threshold, each with three one-waypoint paths.
	public static Level Build()
	{
		Level level = new Level();
		// Instance creates the manager on first use, so the LevelThreshold and currentLevel read
		// below are its defaults of 3 and 1 unless they were set before Build.
		GameManager manager = GameManager.Instance;
		GameObject mainCamera = Make("Main Camera", null, 0, 3, -8);
		mainCamera.AddComponent<Camera>();
		GameObject camera2 = Make("Camera2");
		camera2.AddComponent<Camera>().enabled = false;
		GameObject dialogCam = Make("DialogCamera");
		dialogCam.AddComponent<Camera>();
		// The UI pieces are children of the main camera, so their positions are offsets from it.
		Transform ui = mainCamera.transform;
		Make("DashBoard", ui, 0, 0, 6);
		Make("Nob", ui, 3.38f, 0.28f, 6.916002f);
		Make("WheelFR");
		Make("WheelRL");
		Make("HelpScreen", ui, 0, 0, 2);
		Make("HelpDialog1", ui, 0, 2.6f, 6);
		Make("HelpDialog2", ui, 0, 2.6f, 6);
		// RunUntil finds this object by name every frame, so renaming it breaks the status log.
		Make("ZombieKilled", ui).AddComponent<Text>();
		Make("Boxes", ui);
		Make("Pin", ui);
		for (int i = 1; i <= 3; i++)
		{
			Make("Box" + i, null, 5 * i, 0, -5);
		}
		Sound(Make("GameOverSound"));
		Sound(Make("WinSound"));
		Sound(Make("BoxSound"));
		Transform dialog = Make("DialogBox", ui, -900, 0, 0).transform;
		foreach (string name in new string[] { "GameOverText", "ResumeBtn", "WinText", "PauseText", "NextButton" })
		{
			Make(name, dialog);
		}

		level.controller = Make("GameController");
		Controller control = level.controller.AddComponent<Controller>();
		control.DialogCam = dialogCam;
		control.SupportDialog = Make("SupportDialog", dialog);
		control.SupportDialog.SetActive(false);
		control.RateUsBtn = Make("RateUsBtn", dialog);
		control.MoreFunBtn = Make("MoreFunBtn", dialog);
		control.SupportUsBtn = Make("SupportUsBtn", dialog);
		control.SupportUsBtn.SetActive(false);
		control.cameraArray = new GameObject[] { mainCamera, camera2 };

		level.player = Make("Player");
		level.player.AddComponent<CharacterController>().radius = 1;
		level.player.AddComponent<Animation>();
		level.player.AddComponent<AudioSource>();
		level.joystick = Make("Joystick", ui).AddComponent<JoystickCircle>();
		PlayerControll playerControl = level.player.AddComponent<PlayerControll>();
		playerControl.joystickCircle = level.joystick;
		playerControl.helpScreenItems = new GameObject[] { Make("HelpItem1", ui), Make("HelpItem2", ui), Make("HelpItem3", ui) };
		playerControl.walkClip = new AudioClip();
		playerControl.runClip = new AudioClip();

		GameObject bullet = Make("Bullet");
		bullet.SetActive(false);
		Slider slider = Make("HealthSlider", ui).AddComponent<Slider>();
		GameObject blood = Make("Blood", ui);
		blood.SetActive(false);
		// One enemy for each kill the level needs: the default threshold of 3 makes three.
		level.enemies = new TerrorBehaviour1[manager.LevelThreshold];
		for (int i = 0; i < level.enemies.Length; i++)
		{
			// i = 0 gives (-1, 0, 7), i = 1 gives (0, 0, 10) and i = 2 gives (1, 0, 13); x repeats
			// every three enemies while z keeps growing by 3.
			float x = i % 3 - 1;
			float z = 7 + 3 * i;
			GameObject enemy = Make("Enemy" + (i + 1), null, x, 0, z);
			enemy.AddComponent<CharacterController>();
			enemy.AddComponent<Animation>();
			enemy.AddComponent<Status>();
			TerrorBehaviour1 terror = enemy.AddComponent<TerrorBehaviour1>();
			terror.enemyLevel = manager.currentLevel;
			// Every enemy shares the same inactive bullet, health slider and blood object.
			terror.bullet = bullet;
			terror.shotPos = Make("ShotPos", enemy.transform, 0, 1.5f, 0).transform;
			terror.shotAudio = Sound(enemy);
			terror.target = level.player.transform;
			terror.slider = slider;
			terror.blood = blood;
			// The three paths lead 6 units to the left of the enemy, to its right, and beyond it.
			terror.attackwaypoints1 = new Transform[] { Make("Waypoint", null, x - 6, 0, z).transform };
			terror.attackwaypoints2 = new Transform[] { Make("Waypoint", null, x + 6, 0, z).transform };
			terror.attackwaypoints3 = new Transform[] { Make("Waypoint", null, x, 0, z + 6).transform };
			level.enemies[i] = terror;
		}

		GameObject introText = Make("IntroText", Make("IntroDialog", ui).transform);
		introText.AddComponent<Text>().text = "Soldiers ahead! Charge them down.";
		introText.AddComponent<AudioSource>();
		level.intro = introText.AddComponent<AutoType>();
		level.intro.sound = new AudioClip();
		level.intro.finalDialogCam = dialogCam;
		return level;
	}

	// Plays as a player would: reads the intro, dismisses the help screen, walks up to the
	// enemies and charges them until the level ends, then waits for the dialog to open.
	public void Play()
	{
		// Each wait gives up after 30 s without raising an error, so a condition that never holds
		// lets the next step run anyway.
		RunUntil(() => !intro.gameObject.activeSelf);
		Debug.Log("Dialog: " + intro.GetComponent<Text>().text);
		controller.SendMessage("hideHelpScreen");
		// Holds the stick straight up at full force: Atan2(0, 1) gives angle 0, and the force is
		// 1.
		joystick.Touch(0, 1);
		// enemies[0] starts at (-1, 0, 7), about 7.07 from the origin, so the player and that
		// enemy must close about one more unit between them.
		RunUntil(() => Vector3.Distance(player.transform.position, enemies[0].transform.position) < 6);
		// Lets go of the stick: force 0.
		joystick.Touch(0, 0);
		player.SendMessage("BtnAttackDown");
		RunUntil(() => GameManager.Instance.gameoverStatus);
		player.SendMessage("BtnAttackUp");
		// Host.Run counts frames rather than scaled time, so this wait still ends once timeScale
		// is 0.
		RunUntil(() => Time.timeScale == 0);
	}

	// Runs frames until done, for 30 s at most, logging health and the kill counter as they change.
	void RunUntil(Func<bool> done)
	{
		Host.Run(30, () =>
		{
			// Both parts are read fresh each frame, so a change to either one prints a new line.
			string status = "Health " + GameManager.Instance.PlayerHealth + ", " + GameObject.Find("ZombieKilled").GetComponent<Text>().text;
			if (status != shown)
			{
				Debug.Log(status);
				shown = status;
			}
			// done is checked only after a frame has run, so at least one frame passes even when
			// the condition already holds.
			return done();
		});
	}
}
