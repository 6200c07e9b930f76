using System;
using UnityEngine;
using Xunit;

public class GapTests
{
	static GameObject Button(string name, float x)
	{
		var b = new GameObject(name);
		b.transform.localPosition = new Vector3(x, 0, 0);
		b.AddComponent<Collider>();
		return b;
	}

	static void Load(Action build)
	{
		PlayerPrefs.DeleteAll();
		Player.scenes.Clear();
		Player.scenes.Add(("Scene", () =>
		{
			var camera = new GameObject("Main Camera") { tag = "MainCamera" };
			camera.AddComponent<Camera>().transform.localPosition = new Vector3(0, 0, -10);
			build();
		}));
		for (int i = 1; i <= 3; i++) Player.scenes.Add(("Level" + i, () => { }));
		Application.LoadLevel("Scene");
		Player.Frame();
	}

	static void Tap(GameObject target)
	{
		Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
		Input.mouseButtonUp = true;
		Player.Frame();
		Input.mouseButtonUp = false;
		Player.Frame();
	}

	[Fact]
	public void LevelSelectionOpensUnlockedLevelsOnly()
	{
		LevelSelection selection = null;
		Load(() =>
		{
			selection = new GameObject("selection").AddComponent<LevelSelection>();
			selection.levelButtons = new[] { Button("level1", -2), Button("level2", 0), Button("level3", 2) };
		});
		PlayerPrefs.SetInt("UnlockedLevel", 2);
		Tap(selection.levelButtons[2]);
		Assert.Equal("Scene", Application.loadedLevelName);
		Tap(selection.levelButtons[1]);
		Assert.Equal("Level2", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void FirstRunUnlocksLevelOneAndFeedbackAsksForTheMailActivity()
	{
		MainMenu menu = null;
		Load(() =>
		{
			menu = new GameObject("menu").AddComponent<MainMenu>();
			menu.gameObject.AddComponent<AudioSource>();
			menu.settings = new GameObject("settings");
			menu.playButton = Button("play", -4);
			menu.moreappsButton = Button("more", -2);
			menu.feedbackButton = Button("feedback", 0);
			menu.rateusButton = Button("rate", 2);
			menu.exitDialogYesButton = Button("yes", 4);
			menu.exitDialogNoButton = Button("no", 6);
		});
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel"));
		int calls = AndroidJavaObject.calls.Count;
		Tap(menu.feedbackButton);
		Assert.Equal("com.oas.emailcompose.EmailActivity.instance", AndroidJavaObject.calls[calls]);
	}

	[Fact]
	public void PauseMenuEnablesTheChosenCamera()
	{
		Camera[] cameras = null;
		Load(() =>
		{
			var pause = new GameObject("pause menu").AddComponent<PauseMenuScript>();
			pause.HudCamera = Camera.main;
			pause.hudobjects = new GameObject[0];
			pause.pausebutton = new GameObject("pause");
			pause.pausedialog = new GameObject("dialog");
			pause.camras = cameras = new[] { new GameObject("cam0").AddComponent<Camera>(), new GameObject("cam1").AddComponent<Camera>() };
		});
		PlayerPrefs.SetInt("cam", 1);
		Player.Frame();
		Assert.False(cameras[0].enabled);
		Assert.True(cameras[1].enabled);
	}
}
