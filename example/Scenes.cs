// The scenes "Level 1" and "Level 2", built in code as the engine's editor would hold them: the game's own scripts
// with their inspector values, blank placeholder art and sounds, and GUIStyles named after their buttons.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		// Level 1 opens on the menu with the obstacle at z 120; Level 2 has no menu and puts the
		// obstacle at z 80.
		Host.Register("Level 1", () => Build(true, 120));
		Host.Register("Level 2", () => Build(false, 80));
	}

	/// <summary>
	/// GUI.Button records the style's name when the caption is empty, so these names are what
	/// "press" commands match.
	/// </summary>
	static GUIStyle Style(string name) => new GUIStyle { name = name };
	static Texture2D Art(string name) => new Texture2D { name = name };
	static AudioClip Clip(string name) => new AudioClip { name = name };

	/// <summary>
	/// The parent is set before the local position, so the position is taken relative to the
	/// parent.
	/// </summary>
	static GameObject Make(string name, Vector3 position, Transform parent = null)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = position;
		return g;
	}

	// A straight road along +z: the bike at the start, coins on the way and an obstacle further on.
	static void Build(bool menu, float obstacleZ)
	{
		// Built again on every load; GameOptions.Awake destroys the later copy, so the mode chosen
		// in the menu holds.
		new GameObject("GameOptions").AddComponent<GameOptions>();
		new GameObject("AdsControl").AddComponent<AdsControl>();
		// Null in Level 2, and MotorCamera.MenuCamera below then gets null too.
		GameObject menuCamera = menu ? Make("MenuCamera", new Vector3(0, 10, -20)) : null;

		GameObject camera = Make("Main Camera", new Vector3(0, 5, -5));
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		MotorCamera motorCamera = camera.AddComponent<MotorCamera>();
		GameObject tcons = new GameObject("Tcons");

		GameObject bike = new GameObject("Motorcycle");
		bike.AddComponent<MotorControl>();
		MotorGUI gui = bike.AddComponent<MotorGUI>();
		gui.arrow = Art("Needle");
		gui.tachoMeter = Art("Tachometer");
		gui.speedstyleGreen = new GUIStyle();
		gui.speedstyleRed = new GUIStyle();
		gui.speedstyleYellow = new GUIStyle();
		gui.originalWidth = 320;
		// A trigger sphere of radius 2: with a coin's default radius of 0.5 the bike touches a
		// coin when their centres are under 2.5 m apart, and the obstacle's radius 1 makes that 3
		// m.
		SphereCollider reach = bike.AddComponent<SphereCollider>();
		reach.isTrigger = true;
		reach.radius = 2;
		// Host.Prefab takes the wreck out of the scene, so it appears only through Instantiate, as
		// "Wreck(Clone)".
		bike.AddComponent<BikeCollision>().Bike = Host.Prefab(new GameObject("Wreck"));
		GameObject front = Make("Front Wheel", new Vector3(0, 0.3f, 0.7f), bike.transform);
		Make("Rear Wheel", new Vector3(0, 0.3f, -0.7f), bike.transform).AddComponent<RearLookAt>().target = front.transform;
		new GameObject("Boost");
		GameObject boostHud = new GameObject("Boost HUD");

		// Each of the three boosters has its own particle system and a child spray; the fountain
		// test counts a booster as emitting only when both emit.
		WaterFountain fountain = Make("Fountain", new Vector3(8, 0, 40)).AddComponent<WaterFountain>();
		fountain.Motorcycle = bike;
		fountain.waterBoosters = new GameObject[3];
		for(int i = 0; i < 3; i++)
		{
			fountain.waterBoosters[i] = Make("Booster " + i, Vector3.zero, fountain.transform);
			fountain.waterBoosters[i].AddComponent<ParticleSystem>();
			Make("Spray " + i, Vector3.zero, fountain.waterBoosters[i].transform).AddComponent<ParticleSystem>();
		}
		// Three coins, at z 20, 30 and 40.
		for(int z = 20; z <= 40; z += 10)
		{
			GameObject coin = Make("Coin", new Vector3(0, 0, z));
			coin.tag = "Coin";
			coin.AddComponent<Coin>();
			coin.AddComponent<SphereCollider>().isTrigger = true;
		}
		GameObject obstacle = Make("Obstacle", new Vector3(0, 0, obstacleZ));
		obstacle.layer = 8;
		obstacle.AddComponent<SphereCollider>().radius = 1;

		// Yaw -90 points the side view towards -x, back at the road, pitched 10 degrees down; the
		// top view looks almost straight down from 40 m up.
		GameObject side = Make("Side View", new Vector3(10, 3, 0));
		side.transform.eulerAngles = new Vector3(10, -90, 0);
		GameObject top = Make("Top View", new Vector3(0, 40, 40));
		top.transform.eulerAngles = new Vector3(80, 0, 0);
		motorCamera.target = bike.transform;
		motorCamera.cameraSwitchView = new Transform[] { side.transform, top.transform };
		// 1 << 8 is 256, so the camera's line-of-sight ray hits only layer 8, the obstacle.
		motorCamera.lineOfSightMask = 1 << obstacle.layer;
		motorCamera.bike = bike;
		motorCamera.MenuCamera = menuCamera;
		motorCamera.boostTex = boostHud.transform;
		motorCamera.darkTex = Art("Dark");
		motorCamera.Crashsound = Clip("Crash");
		motorCamera.homebutton = Style("Home");
		motorCamera.playagainbutton = Style("Play again");
		motorCamera.freegames = Style("Free games");
		motorCamera.cameraSwitichbutton = Style("Camera");

		// The menu and its camera exist only in Level 1.
		if(menu)
		{
			menuCamera.AddComponent<Camera>();
			menuCamera.AddComponent<AudioSource>();
			MainMenu mainMenu = menuCamera.AddComponent<MainMenu>();
			mainMenu.BGtexture = Art("Menu background");
			mainMenu.Gameplaycameera = camera;
			mainMenu.Bike = bike;
			mainMenu.Tcons = tcons;
			mainMenu.levelBtnStyle1 = Style("Level 1");
			mainMenu.levelBtnStyle2 = Style("Level 2");
			mainMenu.coinModeStyle = Style("Coin mode");
			mainMenu.vsAiStyle = Style("vs AI");
			mainMenu.MoreGamebtnstyle = Style("More games");
			mainMenu.SoundBtnstyle = Style("Sound on");
			mainMenu.SoundBtnstyle2 = Style("Sound off");
			mainMenu.Buttonclicksound = Clip("Click");
		}
	}
}
