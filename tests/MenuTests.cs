/*
 * Tests of the menus around the levels: the Main Menu that each test starts in after Play's
 * constructor, Level Selection, the Game Over screen and the Utils layout helpers. Menu tests use
 * taps, keys and waits through Do. Game Over tests skip play: Play's GameOver helper writes the
 * result, level and unlocked prefs, loads the scene and runs one frame. Scene changes are read
 * from Application.loadedLevelName, and side effects from the printed output,
 * AndroidJavaObject.calls and Player.quit.
 */
using UnityEngine;
using Xunit;

// Main Menu, Level Selection, Game Over and Utils: jobs 1-7 and 22-25 of JOBS.md, then their rules.
public class MenuTests : Play
{
	[Fact]
	public void MenuStart()
	{
		// No commands are sent, so these are the first-run defaults written by the Main Menu on
		// start. A sleep timeout of -1 is Unity's never-sleep value.
		Assert.Contains("Ad: interstitial loaded", Out);
		Assert.Equal(1, Pref("Quality"));
		Assert.Equal(0, Pref("check"));
		Assert.Equal(1, Pref("Vehicle"));
		Assert.Equal(1, Pref("start"));
		Assert.Equal(1, Pref("UnlockedLevel"));
		Assert.False(Find("settings").activeSelf);
		Assert.Contains("Screen logged: Main Menu", Out);
		Assert.Equal(-1, Screen.sleepTimeout);
	}

	[Fact]
	public void PlayOpensLevelSelectionAfterTwoSeconds()
	{
		// At 1.8 s the loading panel shows but the menu is still loaded. The interstitial, the ad
		// reload and the scene load all follow, in that order, before 2.1 s.
		Do("tap playButton", "wait 1.8");
		Assert.True(Find("loading").activeSelf);
		Assert.Equal("click", Get<AudioSource>("MainMenu").lastPlayed.name);
		Assert.Equal("Main Menu", Application.loadedLevelName);
		Do("wait 0.3");
		Assert.Equal("Level Selection", Application.loadedLevelName);
		Assert.Contains("Ad: interstitial shown\nAd: ad loaded\nLoaded scene: Level Selection", Out.Replace("\r", ""));
	}

	[Fact]
	public void MoreAppsOpensTheDeveloperPage()
	{
		Do("tap moreappsButton");
		Assert.Contains("Open URL: https://play.google.com/store/apps/developer?id=Example+Studio", Out);
	}

	[Fact]
	public void RateUsOpensTheStorePage()
	{
		Do("tap rateusButton");
		Assert.Contains("Open URL: market://details?id=com.example.stationapp", Out);
	}

	[Fact]
	public void FeedbackAsksForTheEmailActivity()
	{
		// Counting first makes the index point at the first call this tap made, whatever calls
		// came before it.
		int calls = AndroidJavaObject.calls.Count;
		Do("tap feedbackButton");
		Assert.Equal("click", Get<AudioSource>("MainMenu").lastPlayed.name);
		Assert.Equal("com.oas.emailcompose.EmailActivity.instance", AndroidJavaObject.calls[calls]);
	}

	[Fact]
	public void ExitDialog()
	{
		Do("key Escape");
		Assert.NotNull(Get<Animation>("exitDialog").lastPlayed);
		// "No" slides the exit dialog down to y −20 within 1.1 s.
		Do("tap exitDialogNoButton", "wait 1.1");
		Assert.Equal(-20, Find("exitDialog").transform.position.y, 3);
		Do("tap exitDialogYesButton");
		Assert.True(Player.quit);
	}

	[Fact]
	public void ChooseAnUnlockedLevel()
	{
		// Level 1 is the only level unlocked by the default, so its button loads it and records it
		// as Level.
		Do("tap playButton", "wait 2.1", "tap level1", "wait 0.1");
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.Equal(1, Pref("Level"));
	}

	[Fact]
	public void LockedLevelDoesNothing()
	{
		// The level 2 button stays locked: nothing loads and Level keeps 0.
		Do("tap playButton", "wait 2.1", "tap level2", "wait 0.1");
		Assert.Equal("Level Selection", Application.loadedLevelName);
		Assert.Equal(0, Pref("Level"));
	}

	[Fact]
	public void FirstRunOnlySetsTheUnlockedLevel()
	{
		PlayerPrefs.SetInt("UnlockedLevel", 5);
		// The defaults are written only once. The second Main Menu load, run for one frame like
		// Play.GameOver, must keep 5 rather than reset it to 1.
		Do("tap playButton", "wait 2.1");
		Application.LoadLevel("Main Menu");
		Player.Frame();
		Assert.Equal(5, Pref("UnlockedLevel"));
	}

	[Fact]
	public void GameOverResults()
	{
		// Skipping level 4 with 4 unlocked raises the unlocked level to 5.
		GameOver("skip", 4, 4);
		Assert.Equal(5, Pref("UnlockedLevel"));
		Assert.True(Find("skipDialogue").activeSelf);
		Assert.Contains("Screen logged: Game Over", Out);

		foreach (var (result, panel) in new[] { ("TimeUp", "timeUp"), ("Crash", "crash") })
		{
			// Time-up and crash results both play the gameOver clip and animate their own panel,
			// never the level-complete panel.
			GameOver(result, 4);
			Assert.Equal("gameOver", Get<AudioSource>("GameOver").lastPlayed.name);
			Assert.NotNull(Get<Animation>(panel).lastPlayed);
			Assert.Null(Get<Animation>("levelComplete").lastPlayed);
		}

		PlayerPrefs.SetInt("Timeee", 42);
		PlayerPrefs.SetInt("TotalEarning", 600);
		// Level 3 is both the highest unlocked level, so 4 gets unlocked, and a rating milestone,
		// so the dialog animates. The earning shows as "600" and its total as " $ 600", with a
		// leading space.
		GameOver("LevelComplete", 3, 3);
		Assert.Equal(4, Pref("UnlockedLevel"));
		Assert.Equal("levelComplete", Get<AudioSource>("GameOver").lastPlayed.name);
		Assert.NotNull(Get<Animation>("dialog").lastPlayed);
		Assert.NotNull(Get<Animation>("levelComplete").lastPlayed);
		Assert.Equal("42sec", Get<TextMesh>("timeTxt").text);
		Assert.Equal("600", Get<TextMesh>("earningTxt").text);
		Assert.Equal(" $ 600", Get<TextMesh>("totalEarningTxt").text);
	}

	[Fact]
	public void LevelCompleteUnlocksOnlyFromTheHighestLevel()
	{
		// Completing a level below the highest unlocked one leaves the unlocked level at 5 instead
		// of setting it to 4.
		GameOver("LevelComplete", 3, 5);
		Assert.Equal(5, Pref("UnlockedLevel"));
	}

	[Fact]
	public void RatingIsAskedAtMilestonesUntilRated()
	{
		// The rating dialog animates on completion of each of these levels, but not on level 4,
		// and it is never shown again once RateUs is 1.
		foreach (int level in new[] { 3, 6, 10, 15, 20 })
		{
			GameOver("LevelComplete", level);
			Assert.NotNull(Get<Animation>("dialog").lastPlayed);
		}
		GameOver("LevelComplete", 4);
		Assert.Null(Get<Animation>("dialog").lastPlayed);
		PlayerPrefs.SetInt("RateUs", 1);
		GameOver("LevelComplete", 6);
		Assert.Null(Get<Animation>("dialog").lastPlayed);
	}

	[Fact]
	public void LevelTwentyShowsItsPanelAndHasNoNext()
	{
		GameOver("LevelComplete", 20);
		Assert.True(Find("levelComplete").activeSelf);
		Assert.Null(Get<Animation>("levelComplete").lastPlayed);
		// No level 21 is loaded, so the scene stays Game Over and Level stays 20.
		Do("tap nextButton", "wait 2.1");
		Assert.Equal("Game Over", Application.loadedLevelName);
		Assert.Equal(20, Pref("Level"));
	}

	[Fact]
	public void RestartNextAndMenu()
	{
		GameOver("Crash", 4);
		// Restart uses the same 1.8-2.1 s window and ad order as the Play button.
		Do("tap restartButton", "wait 1.8");
		Assert.Equal("Game Over", Application.loadedLevelName);
		Do("wait 0.3");
		Assert.Equal("Level4", Application.loadedLevelName);
		Assert.Contains("Ad: interstitial shown\nAd: ad loaded\nLoaded scene: Level4", Out.Replace("\r", ""));

		GameOver("LevelComplete", 4);
		Do("tap nextButton", "wait 2.1");
		Assert.Equal("Level5", Application.loadedLevelName);

		GameOver("Crash", 4);
		Do("tap mainMenuButton", "wait 0.1");
		Assert.Equal("Main Menu", Application.loadedLevelName);
	}

	[Fact]
	public void RateDialog()
	{
		GameOver("LevelComplete", 4);
		// "No" lowers the dialog to y −5 without marking it rated. "Yes" opens the store page,
		// sets RateUs to 1 and lowers it the same way.
		Do("tap dialogNoButton", "wait 1.1");
		Assert.Equal(-5, Find("dialog").transform.position.y, 3);
		Assert.Equal(0, Pref("RateUs"));

		GameOver("LevelComplete", 4);
		Do("tap dialogYesButton", "wait 1.1");
		Assert.Contains("Open URL: market://details?id=com.example.railgame", Out);
		Assert.Equal(1, Pref("RateUs"));
		Assert.Equal(-5, Find("dialog").transform.position.y, 3);
	}

	[Fact]
	public void UtilsMapsTheLayoutToTheScreen()
	{
		Screen.width = 1280;
		Screen.height = 720;
		// The layout is based on 800×480, Play's default screen: 400 × 1280 / 800 = 640, and 240 ×
		// 720 / 480 = 360.
		Assert.Equal(640, Utils.getX(400), 3);
		Assert.Equal(360, Utils.getY(240), 3);
		Input.keyDown = KeyCode.Escape;
		Assert.True(new Utils().isBackKeyPressed());
		Input.keyDown = KeyCode.None;
		Assert.False(new Utils().isBackKeyPressed());
	}
}
