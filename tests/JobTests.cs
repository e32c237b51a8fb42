/*
 * Drives the game as a player would, through Program.Run commands, and checks what the engine
 * recorded: log lines in Host.Lines, controls drawn in the last frame, objects found by name and
 * fields of their components. The constructor boots a fresh Level 1 before each test, because
 * xUnit makes a new instance of the class for every test. Parallel runs are turned off because
 * Program, Host and the engine classes keep all their state in static fields.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of the game, each a new game driven through the example's commands.
public class JobTests
{
	/// <summary>
	/// At full throttle and the fixed 1/60 s, 400 frames are about 6.7 s: the bike reaches its 120
	/// km/h top speed after 4.8 s and some 80 m, then rides about 62 m more, past the point 3 m
	/// short of the obstacle at z 120 where the spheres meet.
	/// </summary>
	static readonly string[] Crash = { "press Level 1", "axis Vertical 1", "frames 400" };

	public JobTests() => Program.Start();

	static void Do(params string[] commands)
	{
		foreach(string command in commands)
			Program.Run(command);
	}

	/// <summary>
	/// GameObject.Find gives null for a missing or inactive object, so Get then throws.
	/// </summary>
	static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
	/// <summary>
	/// Counts matching lines since this test's Boot, which emptied the log.
	/// </summary>
	static int Count(string start) => Host.Lines.Count(l => l.StartsWith(start));
	/// <summary>
	/// Looks only at the last frame's draws, since each Frame clears Host.Drawn.
	/// </summary>
	static bool Drawn(string text) => Host.Drawn.Any(d => d.text == text);

	[Fact]
	public void MenuAtStartIsScaledHidesTheRideAndShowsAnAd()
	{
		Do("screen 640 960", "frames 1");
		// The new screen size applies from the next frame; Start already drew the first frame at
		// the default 320 by 480.
		Assert.Equal(new Rect(358, 442, 272, 160), Host.Drawn.First(d => d.text == "Level 1").rect);
		Assert.Null(GameObject.Find("Motorcycle"));
		Assert.Null(GameObject.Find("Main Camera"));
		Assert.Null(GameObject.Find("Tcons"));
		Assert.Equal(1, Count("ad shown"));
	}

	[Fact]
	public void SoundSettingHoldsAfterHome()
	{
		Assert.True(Get<AudioSource>("MenuCamera").isPlaying);
		Do("press Sound on");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.False(Get<AudioSource>("MenuCamera").isPlaying);
		Do("press Level 1");
		Assert.False(Get<AudioSource>("Main Camera").isPlaying);
		Do(Crash);
		Do("press Home", "frames 1");
		Assert.True(Drawn("Sound off"));
		Assert.False(Get<AudioSource>("MenuCamera").isPlaying);
		Do("press Sound off");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.True(Get<AudioSource>("MenuCamera").isPlaying);
		Assert.Equal(2, Count("sound Click"));
	}

	[Fact]
	public void Level1ButtonStartsTheRide()
	{
		Do("press Level 1");
		Assert.Null(GameObject.Find("MenuCamera"));
		Assert.True(Get<AudioSource>("Main Camera").isPlaying);
		Assert.NotNull(GameObject.Find("Tcons"));
		Assert.NotNull(GameObject.Find("Motorcycle"));
	}

	[Fact]
	public void Level2ButtonLoadsLevel2WithItsCoinsAndOneAdsControl()
	{
		Do("press Level 2", "axis Vertical 1", "frames 30");
		Assert.Equal("Level 2", Host.Level);
		Assert.Equal(80, GameObject.Find("Obstacle").transform.position.z);
		Assert.True(Get<MotorControl>("Motorcycle").speed > 0);
		Assert.Equal(3, Object.FindObjectsOfType(typeof(Coin)).Length);
		Assert.Single(Object.FindObjectsOfType(typeof(AdsControl)));
		Assert.Equal(1, Count("Heyzap started"));
	}

	[Fact]
	public void VsAiHoldsAcrossTheLoadAndClearsTheCoins()
	{
		Do("press Coin mode", "frames 1");
		Assert.True(Drawn("vs AI"));
		Do("press Level 2", "frames 2");
		Assert.Single(Object.FindObjectsOfType(typeof(GameOptions)));
		Assert.False(Get<GameOptions>("GameOptions").coinMode);
		Assert.Empty(Object.FindObjectsOfType(typeof(Coin)));
	}

	[Fact]
	public void MoreGamesShowsAnAdOnlyInTheFreeVersion()
	{
		Do("press More games");
		Assert.Equal(2, Count("ad shown"));
		// PaidVersion lives on the gameplay camera's MotorCamera, reached through the menu's
		// reference.
		Get<MainMenu>("MenuCamera").Gameplaycameera.GetComponent<MotorCamera>().PaidVersion = true;
		Do("frames 1");
		Assert.False(Drawn("More games"));
	}

	[Fact]
	public void AdsUseBothNetworksAndCacheOnlyWhenEmpty()
	{
		// A fixed seed makes the choice of network repeatable over the 20 shows.
		Random.seed = 7;
		for(int i = 0; i < 20; i++)
			AdsControl.Instance.showAds();
		Assert.NotEqual(0, Count("ad shown by Heyzap"));
		Assert.NotEqual(0, Count("ad shown by Chartboost"));
		// The second call finds the location still cached, so only one cache line is expected.
		AdsControl.Instance.cacheAds();
		AdsControl.Instance.cacheAds();
		Assert.Equal(1, Count("Chartboost cached"));
	}

	[Fact]
	public void RidingSetsSpeedGearRpmAndScore()
	{
		// After 90 frames the bike has gained 90 × 25/60 = 37.5 km/h: above gear 1's 20 but not
		// above gear 2's 40, so it is in gear 2 at 1000 + 4000 × (37.5 − 20)/20 = 4500 rpm.
		Do("press Level 1", "axis Vertical 1", "axis Horizontal 1", "frames 90");
		MotorControl motor = Get<MotorControl>("Motorcycle");
		Assert.InRange(motor.speed, 35, 40);
		Assert.Equal(2, motor.currentGear);
		Assert.InRange(motor.motorRPM, 1001, 5000);
		Assert.True(motor.score > 5);
		Assert.NotEqual(0, motor.transform.eulerAngles.y);
		// Braking at 40 km/h per second stops 37.5 km/h in about 56 frames; the remaining 64
		// reverse the bike up to the 20 km/h limit, in gear 0, and reversing adds no score.
		Do("axis Vertical -1", "frames 120");
		Assert.Equal(0, motor.currentGear);
		Assert.True(motor.speed > 0);
		float score = motor.score;
		Do("frames 30");
		Assert.Equal(score, motor.score);
		// Rolling loses 40 km/h per second, so 20 km/h is gone in 30 frames; the last step
		// subtracts the whole remaining velocity, giving exactly 0.
		Do("axis Vertical 0", "frames 120");
		Assert.Equal(0, motor.speed);
	}

	[Fact]
	public void ChaseCameraFollowsTurnsRoundAndPullsIn()
	{
		Do("press Level 1", "axis Vertical 1", "frames 60");
		Transform camera = GameObject.Find("Main Camera").transform, bike = GameObject.Find("Motorcycle").transform;
		Assert.InRange(bike.position.z - camera.position.z, 4, 5);
		Assert.InRange(camera.position.y - bike.position.y, 6, 7);
		Assert.True(camera.GetComponent<Camera>().fieldOfView > 60);
		// Puts the obstacle between camera and bike so the line-of-sight ray hits it and the
		// camera must pull in.
		GameObject.Find("Obstacle").transform.position = bike.position + new Vector3(0, 6.5f, -3);
		Do("frames 1");
		Assert.True((camera.position - bike.position - new Vector3(0, 5, 0)).magnitude < 3);
		Do("axis Vertical -1", "frames 150");
		Assert.True(camera.position.z > bike.position.z);
		Assert.Equal(Mathf.Round(bike.GetComponent<MotorControl>().score), camera.GetComponent<MotorCamera>().score);
	}

	[Fact]
	public void CameraButtonCyclesTheViewsAndBack()
	{
		Do("press Level 1", "frames 1", "press Camera", "frames 1");
		Assert.Equal(new Vector3(10, 3, 0), GameObject.Find("Main Camera").transform.position);
		Do("press Camera", "frames 1");
		Assert.Equal(new Vector3(0, 40, 40), GameObject.Find("Main Camera").transform.position);
		Do("press Camera", "frames 120");
		Assert.Equal(6.7f, GameObject.Find("Main Camera").transform.position.y, 1);
	}

	[Fact]
	public void HudShowsNeedleGearAndSpeed()
	{
		Do("screen 640 960", "press Level 1", "frames 1");
		// Standing still, the rpm is the idle 1000, and 1000/20 − 175 = −125 degrees.
		Assert.Equal(-125, Host.Drawn.First(d => d.text == "Needle").angle, 1);
		Assert.True(Drawn("N"));
		Assert.Equal(14, Get<MotorGUI>("Motorcycle").speedstyleYellow.fontSize);
		Do("axis Vertical 1", "frames 90");
		MotorControl motor = Get<MotorControl>("Motorcycle");
		Assert.Equal(motor.motorRPM / 20 - 175, Host.Drawn.First(d => d.text == "Needle").angle, 1);
		Assert.True(Drawn("2"));
		Assert.True(Drawn((int)motor.speed + " KM/H"));
		Do("axis Vertical -1", "frames 90");
		Assert.True(Drawn("R"));
	}

	[Fact]
	public void CrashEndsTheRideAndLeavesTheWreck()
	{
		Do("press Level 1");
		Transform bike = GameObject.Find("Motorcycle").transform;
		// The press is left out because Level 1 was pressed above to get the bike before it is
		// destroyed; the Transform reference still reads its last position.
		Do(Crash.Skip(1).ToArray());
		Assert.True(Get<MotorCamera>("Main Camera").GameOvervariable);
		Assert.Null(GameObject.Find("Motorcycle"));
		Assert.Null(GameObject.Find("Boost"));
		Assert.Null(GameObject.Find("Boost HUD"));
		Assert.Equal(bike.position, GameObject.Find("Wreck(Clone)").transform.position);
	}

	[Fact]
	public void TouchedCoinsFlyToTheBikeAndAreCollected()
	{
		// In 220 frames, about 3.7 s, the bike rides some 47 m, so it passes all three coins
		// within the 2.5 m touching distance but stays far short of the obstacle at z 120.
		Do("press Level 1", "axis Vertical 1", "frames 220");
		Assert.Empty(Object.FindObjectsOfType(typeof(Coin)));
		Assert.False(Get<MotorCamera>("Main Camera").GameOvervariable);
	}

	[Fact]
	public void GameOverReportsOnceAndKeepsTheHighScore()
	{
		Do(Crash);
		Do("frames 5");
		int score = Get<MotorCamera>("Main Camera").score;
		Assert.Equal(1, Count("sound Crash"));
		Assert.Equal(2, Count("ad shown"));
		Assert.Equal(1, Count("score " + score + " reported to FREE_LEADERBOARD_ID"));
		Assert.Equal(score, PlayerPrefs.GetInt("HighScore"));
		Assert.True(Drawn("GameOver"));
		// A higher stored score must survive the next game over.
		PlayerPrefs.SetInt("HighScore", score + 100);
		Do("press Play again", "frames 1");
		Get<MotorCamera>("Main Camera").PaidVersion = true;
		Do("frames 400");
		Assert.Equal(score + 100, PlayerPrefs.GetInt("HighScore"));
		Assert.True(Drawn((score + 100).ToString()));
		Assert.Equal(1, Count("score " + score + " reported to PAID_LEADERBOARD_ID"));
		Assert.False(Drawn("Free games"));
		Do("press Home");
		Assert.Equal(2, Count("ad shown"));
	}

	[Fact]
	public void GameOverButtonsShowAdsPlayAgainAndGoHome()
	{
		Do(Crash);
		Do("press Free games");
		Assert.Equal(3, Count("ad shown"));
		Do("press Play again", "frames 1");
		Assert.Equal(0, PlayerPrefs.GetInt("Restart"));
		Assert.False(Drawn("Level 1"));
		Assert.True(Get<MotorControl>("Motorcycle").speed > 0);
		Do("frames 400", "press Home", "frames 1");
		Assert.Equal(6, Count("ad shown"));
		Assert.True(Drawn("Level 1"));
	}

	[Fact]
	public void SignInIsLogged()
	{
		Do("press Level 1", "frames 1");
		Assert.Equal(1, Count("report score successfully"));
	}

	[Fact]
	public void FountainEmitsTheLevelOfTheSpeed()
	{
		// Booster 0 is expected at rest; after 100 and 180 frames at full throttle the speed is
		// about 42 and 75 km/h.
		GameObject[] boosters = Get<WaterFountain>("Fountain").waterBoosters;
		bool[] Emitting() => boosters.Select(b => b.GetComponentsInChildren<ParticleSystem>().All(p => p.enableEmission)).ToArray();
		Do("press Level 1", "frames 1");
		Assert.Equal(new[] { true, false, false }, Emitting());
		Do("axis Vertical 1", "frames 100");
		Assert.Equal(new[] { false, true, false }, Emitting());
		Do("frames 80");
		Assert.Equal(new[] { false, false, true }, Emitting());
	}

	[Fact]
	public void RearWheelFacesAwayFromItsTarget()
	{
		Do("press Level 1", "frames 1");
		// The rear wheel sits 1.4 m behind the front, so facing away means facing -z, yaw 180;
		// moving the front level with it on +x turns the rear wheel to -x, yaw 270.
		Assert.Equal(180, GameObject.Find("Rear Wheel").transform.localRotation.eulerAngles.y, 1);
		GameObject.Find("Front Wheel").transform.localPosition = new Vector3(1, 0.3f, -0.7f);
		Do("frames 1");
		Assert.Equal(270, GameObject.Find("Rear Wheel").transform.localRotation.eulerAngles.y, 1);
	}
}
