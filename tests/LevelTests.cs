/*
 * Tests that play whole levels through Play's helpers and then check the resulting prefs,
 * animations, lights, renderers and scene. Level opens a level, and by default it also waits out
 * boarding at station 0. Do feeds touches, taps and waits. Drive steers the train station by
 * station until a condition holds. The pedal numbers are linked: race adds 0.01 speed per unit
 * moved, and brake takes away 0.08 per unit. Several tests rely on that, for example 100 units of
 * race for a speed of 1, or a stall after 12 plus 2 units of brake.
 */
using UnityEngine;
using Xunit;

// A level: jobs 8-21 of JOBS.md, then the rules they rest on.
public class LevelTests : Play
{
	/// <summary>
	/// The value is read fresh from the "speed" float pref on every access, so it always reflects
	/// the latest frame.
	/// </summary>
	static float Speed => PlayerPrefs.GetFloat("speed");
	/// <summary>
	/// Find returns the last object named cab1 in Player.objects, so after a reload this reads the
	/// newest cab.
	/// </summary>
	static Vector3 Cab => Find("cab1").transform.position;

	/// <summary>
	/// A crash must both set the pref and load the Game Over scene; a level that only sets the pref
	/// fails here.
	/// </summary>
	static void AssertCrash()
	{
		Assert.Equal("Crash", PlayerPrefs.GetString("GameOver"));
		Assert.Equal("Game Over", Application.loadedLevelName);
	}

	[Fact]
	public void BoardAtAStation()
	{
		// With board false, Level waits only 0.1 s after the tap, so the first asserts see the
		// train arriving at station 0 before anyone has boarded.
		Level(1, board: false);
		Assert.Equal(0, Pref("point"));
		Assert.Equal(0, Pref("gameC"));
		Assert.Equal(1, Pref("walk"));
		Assert.NotNull(Get<Animation>("uiSprite0").lastPlayed);
		float x = Find("man0_0").transform.position.x;
		Do("wait 1");
		Assert.Equal("walk", Get<Animation>("man0_0").lastPlayed);
		Assert.True(Find("man0_0").transform.position.x > x + 0.5f);
		Assert.False(Find("race").activeSelf);
		Do("wait 2");
		// Three seconds after arrival, all four have boarded and the earning stands at 200.
		// SignCompletesLevelOne builds its 400 on top of this.
		Assert.Equal(4, Pref("menCount"));
		Assert.False(Find("man0_3").activeSelf);
		Assert.Equal(200, Pref("TotalEarning"));
		Assert.Equal("scoreAni", Get<Animation>("score").lastPlayed);
		Assert.NotNull(Get<Animation>("uiSprite1").lastPlayed);
		Assert.True(Get<Light>("signal1_2").enabled && Get<Light>("signal1_3").enabled);
		Assert.False(Get<Light>("signal1_0").enabled || Get<Light>("signal1_1").enabled);
		Assert.True(Find("race").activeSelf && Find("brake").activeSelf);
	}

	[Fact]
	public void PassengersWaitForTheTrainToStop()
	{
		Level(3);
		// After 26 s at speed 1 the train has reached station 1 (point 1), but it is still moving.
		// The passenger stays idle and in place until braking by 14 units stops the train.
		Do("touch race Moved 100", "wait 26");
		float x = Find("man1_0").transform.position.x;
		Do("wait 0.5");
		Assert.Equal(1, Pref("point"));
		Assert.Equal("idle1", Get<Animation>("man1_0").lastPlayed);
		Assert.Equal(x, Find("man1_0").transform.position.x);
		Do("touch brake Moved 14", "wait 0.5");
		Assert.Equal("walk", Get<Animation>("man1_0").lastPlayed);
	}

	[Fact]
	public void AccelerateAndBrake()
	{
		Level(1);
		// Moving race by 20 units gives a speed of 0.2 and a pitch of 0.22. Braking by 2 units
		// then leaves 0.2 − 2 × 0.08 = 0.04, with pitch about 0.20. Each pedal is dimmed to 0.3
		// alpha only while it is held.
		Do("touch race Moved 20");
		Assert.Equal(0.2f, Speed, 3);
		Assert.Equal(0.22f, Get<AudioSource>("cab1").pitch, 3);
		Assert.Equal(0.3f, Get<SpriteRenderer>("race").color.a);
		Do("touch race Stationary");
		Assert.Equal(1, Get<SpriteRenderer>("race").color.a);
		Do("touch brake Moved 2");
		Assert.Equal(0.04f, Speed, 3);
		Assert.Equal(0.2f, Get<AudioSource>("cab1").pitch, 2);
		Assert.Equal(0.3f, Get<SpriteRenderer>("brake").color.a);
		Do("touch brake Ended");
		Assert.Equal(1, Get<SpriteRenderer>("brake").color.a);
	}

	[Fact]
	public void PedalsStopAtTheirLimits()
	{
		Level(2);
		// The truck is placed as in ObstacleAheadBrakes, so the speed can be read at its cap.
		// Moving race by 1600 units would give 16, but speed stops at 15 and pitch stops at 1.
		Find("truck").transform.localPosition = new Vector3(0, 0, 10);
		Do("touch race Moved 1600");
		Assert.InRange(Speed, 15, 15.02f);
		Assert.InRange(Get<AudioSource>("cab1").pitch, 1, 1.001f);
	}

	[Fact]
	public void FollowTheTrackAroundTheLoop()
	{
		Level(20);
		var engine = Get<waypoints>("cab1");
		// Drive's station table places stations 0-4 at x 0, climbing in z, and 5-6 at x 60 on the
		// way back. These conditions follow the cab up one side, across at z 150 and down the
		// other. gameC 7 wraps Drive's index back to station 0.
		Drive(() => Cab.z > 46);
		Assert.Equal(1, engine.waypoint);
		// On a straight heading of +z, coach1 trails the cab by 2 units in z, checked to one
		// decimal.
		Assert.Equal(Cab.z - 2, Find("coach1").transform.position.z, 1);
		Drive(() => Cab.x > 30);
		Assert.Equal(150, Cab.z, 0);
		Drive(() => Cab.x > 59 && Cab.z < 100);
		Drive(() => Pref("gameC") == 7 && Pref("point") == 0);
		Assert.Equal(0, engine.waypoint);
		Assert.InRange(Cab.z, -11, -10);
		Assert.Equal(Cab.z - 2, Find("coach1").transform.position.z, 1);
	}

	[Fact]
	public void ObstacleAheadBrakes()
	{
		Level(2);
		Find("truck").transform.localPosition = new Vector3(0, 0, 10);
		// Race at 30 units is speed 0.3. With the truck 10 ahead, the cab is held at z 0 with drag
		// 5 and logs the obstacle's name.
		Do("touch race Moved 30", "wait 1");
		Assert.Contains("Debug.Log: truck", Out);
		Assert.Equal(0, Cab.z);
		Assert.Equal(5, Get<Rigidbody>("cab1").drag);
	}

	[Fact]
	public void NothingMovesWhilePaused()
	{
		Level(2);
		Do("touch race Moved 30", "tap pause");
		// Pausing right after starting must freeze both the cab and the coach trailing 2 behind
		// it.
		float z = Cab.z;
		Do("wait 1");
		Assert.Equal(z, Cab.z);
		Assert.Equal(z - 2, Find("coach1").transform.position.z, 3);
	}

	[Fact]
	public void DepartShowsThePreviousPlatformAgain()
	{
		Level(3);
		// This stops at the first frame Drive finds the train out of a station with gameC at 1.
		// Station 0's passengers are shown again and its count is reset, while the level stays
		// loaded.
		Drive(() => Pref("gameC") == 1 && Pref("walk") == 0);
		Assert.True(Find("man0_0").activeSelf);
		Assert.Equal(0, Pref("menCount"));
		Assert.True(Get<Light>("signal0_0").enabled && Get<Light>("signal0_1").enabled);
		Assert.False(Get<Light>("signal0_2").enabled || Get<Light>("signal0_3").enabled);
		Assert.Equal("Level3", Application.loadedLevelName);
	}

	[Fact]
	public void DepartingWithFewerThanFourIsACrash()
	{
		Level(3);
		// With no braking, the train runs through the next station, where nobody boards, and
		// leaving it counts as a crash.
		Do("touch race Moved 100", "wait 40");
		AssertCrash();
	}

	[Fact]
	public void StallAwayFromAStationIsACrash()
	{
		Level(2);
		// Braking by 12 from speed 1 leaves 1 − 12 × 0.08 = 0.04, so the train still moves and no
		// crash yet. Two more units stop it away from any station.
		Do("touch race Moved 100", "wait 4", "touch brake Moved 12");
		Assert.Equal("Level2", Application.loadedLevelName);
		Do("touch brake Moved 2", "wait 0.1");
		AssertCrash();
	}

	[Fact]
	public void StopSignIsACrash()
	{
		Level(2);
		// With the stop sign 6 ahead, speed 1 reaches it well within the 4 s wait.
		Find("stopSign").transform.localPosition = new Vector3(0, 0, 6);
		Do("touch race Moved 100", "wait 4");
		AssertCrash();
	}

	[Fact]
	public void SignCompletesLevelOne()
	{
		Level(1);
		// At speed 1 the sign is reached within 13 s. The sign pays 200 on top of station 0's 200,
		// and in level 1 it also ends the level as complete.
		Do("touch race Moved 100", "wait 13");
		Assert.NotNull(Get<Animation>("uiSprite2").lastPlayed);
		Assert.Equal("stopSignAnimation", Get<Animation>("signBoard").lastPlayed);
		Assert.Equal(0.6f, Get<Animation>("signBoard")["stopSignAnimation"].speed);
		Do("wait 2");
		Assert.Equal(400, Pref("TotalEarning"));
		Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
		Assert.Equal("Game Over", Application.loadedLevelName);
	}

	[Fact]
	public void SignElsewhereOnlyPays()
	{
		Level(2);
		// In level 2 the same sign pays the same 400, but it plays the "stopSignAnimation 1" clip
		// and the level goes on.
		Do("touch race Moved 100", "wait 15");
		Assert.Equal(400, Pref("TotalEarning"));
		Assert.Equal("scoreAni", Get<Animation>("score").lastPlayed);
		Assert.Equal("stopSignAnimation 1", Get<Animation>("signBoard").lastPlayed);
		Assert.Equal("Level2", Application.loadedLevelName);
	}

	[Fact]
	public void ReachingTheLastStationCompletesTheLevel()
	{
		Level(2);
		// Completing level 2 unlocks level 3. The time pref must fall within 20-40.
		Drive(() => Application.loadedLevelName == "Game Over");
		Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
		Assert.Equal(1, Pref("gameC"));
		Assert.InRange(Pref("Timeee"), 20, 40);
		Assert.Equal(3, Pref("UnlockedLevel"));
	}

	[Fact]
	public void PauseAndResume()
	{
		Level(1);
		// Pausing hides the horn and skip buttons and makes the pause button fully transparent.
		Do("tap pause");
		Assert.False(Find("horn").activeSelf || Find("skip").activeSelf);
		Assert.Equal(0, Get<SpriteRenderer>("pause").color.a);
		Assert.NotNull(Get<Animation>("pausedialog").lastPlayed);
		// A resume tapped one second after pausing is ignored: the dialog stays up and time stays
		// stopped until the resume tapped after three seconds more.
		Do("wait 1", "tap resume");
		Assert.True(Find("pausedialog").activeSelf);
		Do("wait 2");
		Assert.Equal(0, Time.timeScale);
		Do("tap resume");
		Assert.True(Find("horn").activeSelf && Find("skip").activeSelf);
		Assert.Equal(1, Get<SpriteRenderer>("pause").color.a);
		Assert.False(Find("pausedialog").activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PauseRestartAndMenu()
	{
		Level(1);
		// The restart loads Level1 between 1.8 and 2.1 s after the tap, with the interstitial
		// shown first. The "\r" is stripped so the "\n"-joined expectation matches on any
		// platform.
		Do("tap pause", "wait 3", "tap restart", "wait 1.8");
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("Ad: interstitial shown\nAd: ad loaded\nLoaded scene: Level1", Out.Replace("\r", ""));
		Do("wait 0.3");
		Assert.Contains("Ad: interstitial shown\nAd: ad loaded\nLoaded scene: Level1", Out.Replace("\r", ""));
		// Menu loads within 0.1 s and sets time running again.
		Do("tap pause", "wait 3", "tap menu", "wait 0.1");
		Assert.Equal("Main Menu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Horn()
	{
		Level(1);
		Do("touch horn Began");
		Assert.Equal(0.3f, Get<SpriteRenderer>("horn").color.a);
		Assert.True(Get<AudioSource>("horn").isPlaying);
		Do("touch horn Ended");
		Assert.Equal(1, Get<SpriteRenderer>("horn").color.a);
		Assert.False(Get<AudioSource>("horn").isPlaying);
	}

	[Fact]
	public void CameraButtonStepsThroughTheCameras()
	{
		Level(1);
		for (int step = 1; step <= 6; step++)
		{
			// Each Began/Ended pair moves to the next camera, so after step s only cam s % 6 is
			// on; step 6 wraps back to cam0.
			Do("touch camera Began", "touch camera Ended");
			for (int i = 0; i < 6; i++) Assert.Equal(i == step % 6, Get<Camera>("cam" + i).enabled);
		}
	}

	[Fact]
	public void SkipLevel()
	{
		Level(1);
		Do("tap skip");
		Assert.True(Find("skipDialogue").activeSelf);
		Do("tap skipNo");
		Assert.False(Find("skipDialogue").activeSelf);
		Do("tap skip", "tap skipYes", "wait 0.1");
		Assert.Equal("skip", PlayerPrefs.GetString("GameOver"));
		Assert.Equal("Game Over", Application.loadedLevelName);
	}

	[Fact]
	public void QualitySetsTheShadows()
	{
		Level(1);
		// Before any change, the Quality pref is 1 (the default MenuStart expects), which gives
		// hard shadows. The pref is read on each load, hence the restart before each check.
		Assert.Equal(LightShadows.Hard, Get<Light>("light").shadows);
		foreach (var (quality, shadows) in new[] { (2, LightShadows.Soft), (7, LightShadows.None) })
		{
			PlayerPrefs.SetInt("Quality", quality);
			Do("tap pause", "wait 3", "tap restart", "wait 2.1");
			Assert.Equal(shadows, Get<Light>("light").shadows);
		}
	}

	[Fact]
	public void MultiresScalesToTheScreen()
	{
		// The screen size must be set before Level, since the banner is scaled on load. At
		// 1280×720 the expected scale is 0.6 × 1280 / 720 ≈ 1.067, and the expected position x is
		// three times that, about 3.2.
		Screen.width = 1280;
		Screen.height = 720;
		Level(1);
		Assert.Equal(0.6f * 1280 / 720, Find("banner").transform.localScale.x, 3);
		Assert.Equal(3 * 0.6f * 1280 / 720, Find("banner").transform.localPosition.x, 3);
	}
}
