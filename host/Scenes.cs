// The game's scenes, built in code in build order: the objects that the scripts look up, by the names
// and tags that they use, wired into their public fields. Missing art is nothing at all: objects,
// box colliders and components.
using System;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Player.scenes.Add(("Main Menu", MainMenuScene));
		Player.scenes.Add(("Level Selection", LevelSelectionScene));
		for (int i = 1; i <= 20; i++) Player.scenes.Add(("Level" + i, LevelScene));
		Player.scenes.Add(("Game Over", GameOverScene));
	}

	static GameObject Make(string name, float x, float y, float z = 0, GameObject parent = null, string tag = "Untagged")
	{
		var o = new GameObject(name) { tag = tag };
		o.transform.parent = parent?.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	static GameObject Box(string name, float x, float y, float z = 0, GameObject parent = null, string tag = "Untagged", float sx = 1, float sy = 1, float sz = 1, bool trigger = false)
	{
		var o = Make(name, x, y, z, parent, tag);
		o.transform.localScale = new Vector3(sx, sy, sz);
		o.AddComponent<Collider>().isTrigger = trigger;
		return o;
	}

	static GameObject Hidden(GameObject o)
	{
		o.SetActive(false);
		return o;
	}

	static T With<T>(GameObject o) where T : Component, new() => o.GetComponent<T>() ?? o.AddComponent<T>();

	static Camera MainCamera() => With<Camera>(Make("Main Camera", 0, 0, -10, null, "MainCamera"));

	static AudioClip Clip(string name) => new AudioClip { name = name };

	static void MainMenuScene()
	{
		MainCamera();
		var menu = With<MainMenu>(Make("MainMenu", 0, 0));
		With<AudioSource>(menu.gameObject);
		menu.adio = Clip("click");
		menu.loading = Hidden(Make("loading", 0, 0));
		menu.settings = Make("settings", 6, 4);
		menu.playButton = Box("playButton", 0, 2);
		menu.moreappsButton = Box("moreappsButton", -4, -1);
		menu.feedbackButton = Box("feedbackButton", 0, -1);
		menu.rateusButton = Box("rateusButton", 4, -1);
		menu.exitDialog = Make("exitDialog", 0, -3.5f);
		With<Animation>(menu.exitDialog);
		menu.exitDialogYesButton = Box("exitDialogYesButton", -1.5f, 0, 0, menu.exitDialog);
		menu.exitDialogNoButton = Box("exitDialogNoButton", 1.5f, 0, 0, menu.exitDialog);
	}

	static void LevelSelectionScene()
	{
		MainCamera();
		var selection = With<LevelSelection>(Make("LevelSelection", 0, 0));
		selection.levelButtons = new GameObject[20];
		for (int i = 0; i < 20; i++)
			selection.levelButtons[i] = Box("level" + (i + 1), -6 + 3 * (i % 5), 3 - 2 * (i / 5));
	}

	static void GameOverScene()
	{
		MainCamera();
		var gameOver = With<GameOver>(Make("GameOver", 0, 0));
		With<AudioSource>(gameOver.gameObject);
		gameOver.adio = Clip("click");
		gameOver.gameoverclip = Clip("gameOver");
		gameOver.levelCompleteClip = Clip("levelComplete");
		With<Animation>(gameOver.crash = Make("crash", 0, 6));
		With<Animation>(gameOver.timeUp = Make("timeUp", 0, 6));
		With<Animation>(gameOver.levelComplete = Hidden(Make("levelComplete", 0, 0)));
		gameOver.restartButton = Box("restartButton", -3, -3, 0, null, "re");
		gameOver.mainMenuButton = Box("mainMenuButton", 0, -3, 0, null, "menu");
		gameOver.nextButton = Box("nextButton", 3, -3, 0, null, "next");
		gameOver.loading = Hidden(Make("loading", 0, 0));
		gameOver.skipDialogue = Hidden(Make("skipDialogue", 0, 4));
		With<TextMesh>(gameOver.timeTxt = Make("timeTxt", -4, 3));
		With<TextMesh>(gameOver.earningTxt = Make("earningTxt", 0, 3));
		With<TextMesh>(gameOver.totalEarningTxt = Make("totalEarningTxt", 4, 3));
		gameOver.dialog = Make("dialog", 0, 0.5f);
		With<Animation>(gameOver.dialog);
		gameOver.dialogYesButton = Box("dialogYesButton", -1.5f, 0, 0, gameOver.dialog);
		gameOver.dialogNoButton = Box("dialogNoButton", 1.5f, 0, 0, gameOver.dialog);
	}

	// A level: a loop of track, up the x = 0 side (+z) from the bottom to the top, along the top (+x),
	// down the x = right side and back along the bottom. The train's doors are on its left, outside
	// the loop, where the platforms stand.
	const float top = 150, right = 60, bottom = -20;

	// A path of waypoint triggers, flat so that the cab's forward ray passes over them.
	static Transform Path(string name, params (float x, float z)[] points)
	{
		var path = Make(name, 0, 0);
		for (int i = 0; i < points.Length; i++)
			Box(name + "_" + i, points[i].x, 0, points[i].z, path, "Untagged", 1, 0.4f, 0.4f, true);
		return path.transform;
	}

	static void LevelScene()
	{
		var light = Make("light", 0, 50);
		With<Quality>(light).light = light;
		With<Light>(light);

		var next0 = Path("next0", (0, 45), (0, top));
		var next = Path("next", (10, top), (right, top));
		// The last waypoint of the loop lies in station 0, behind the train's start.
		var next1 = Path("next1", (right, 0), (right, bottom), (0, bottom), (0, -10));
		Box("truck", 20, 0, top - 1, null, "truck");
		Box("stopSign", right - 2, 0, bottom - 1.5f, null, "stopSign", 5, 1, 1);

		var sign = Box("sign", 0, 0, 15, null, "sign", 2, 0.4f, 1, true);
		With<Animation>(Make("signBoard", 1.5f, 2, 0, sign));

		var signals = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			signals[i] = Make("signal" + i, i == 0 ? -2 : right + 2, 0, i == 0 ? 5 : 125);
			for (int j = 0; j < 4; j++) With<Light>(Make("signal" + i + "_" + j, 0, 1 + j * 0.5f, 0, signals[i]));
		}

		// The HUD, far above the track, seen by its own camera.
		var hudCamera = With<Camera>(Make("HudCamera", 0, 1000, -10));
		var hud = Make("HUD", 0, 1000);
		var uiSprites = new Transform[3];
		for (int i = 0; i < 3; i++) uiSprites[i] = With<Animation>(Make("uiSprite" + i, -2 + 2 * i, 3, 0, hud)).transform;
		With<Animation>(Make("score", 0, 4, 0, hud, "score"));
		With<Multires>(With<SpriteRenderer>(Make("banner", 3, 4, 0, hud)).gameObject);

		var race = Hidden(Box("race", 6, -3, 0, hud));
		With<SpriteRenderer>(race);
		With<touchrace>(race).Camra = hudCamera;
		var brake = Hidden(Box("brake", 4, -3, 0, hud));
		With<SpriteRenderer>(brake);
		With<touchbrake>(brake).Camra = hudCamera;
		var horn = Box("horn", -6, -3, 0, hud);
		With<SpriteRenderer>(horn);
		With<AudioSource>(horn);
		var touchHorn = With<touchHorn>(horn);
		touchHorn.Camra = hudCamera;
		touchHorn.adio = Clip("horn");
		var cameraButton = Box("camera", -4, -3, 0, hud);
		With<SpriteRenderer>(cameraButton);
		With<touchcamera>(cameraButton).Camra = hudCamera;

		var skip = Box("skip", -7, 4, 0, hud);
		var skipLevel = With<skipLevel>(skip);
		skipLevel.HudCamera = hudCamera;
		skipLevel.skipDialogue = Hidden(Make("skipDialogue", 0, 2, 0, hud));
		skipLevel.skipYesBtn = Box("skipYes", -1, 0, 0, skipLevel.skipDialogue);
		skipLevel.skipNoBtn = Box("skipNo", 1, 0, 0, skipLevel.skipDialogue);

		var pause = With<PauseMenuScript>(Make("PauseMenu", 0, 0));
		pause.HudCamera = hudCamera;
		pause.adio = Clip("click");
		pause.hudobjects = new[] { race, brake, horn, cameraButton, skip };
		With<SpriteRenderer>(pause.pausebutton = Box("pause", 7, 4, 0, hud));
		With<Animation>(pause.pausedialog = Make("pausedialog", 0, 0, 0, hud));
		pause.mainMenuButton = Box("menu", -2, 0, 0, pause.pausedialog);
		pause.restartButton = Box("restart", 0, 0, 0, pause.pausedialog);
		pause.resumeButton = Box("resume", 2, 0, 0, pause.pausedialog);

		// Seven stations: 0-3 on the way up, 4-6 on the way down. Each has its "indi" trigger, a platform
		// named by its number with four passengers, and the spot at the train's door they walk to.
		var platforms = new GameObject[7];
		var targets = new GameObject[7];
		for (int i = 0; i < 7; i++)
		{
			bool up = i < 4;
			float x = up ? 0 : right, z = up ? 30 * i : 30 * (8 - i), door = up ? -1 : 1;
			// Station 0's trigger reaches back over the loop's last waypoint.
			Box("indi" + i, x, 0, i == 0 ? -4.5f : z, null, "indi", 2, 0.4f, i == 0 ? 15 : 6, true);
			targets[i] = Make("target" + i, x + 2.5f * door, 0, z);
			platforms[i] = Make(i.ToString(), x + 4 * door, 0, z);
			for (int j = 0; j < 4; j++)
			{
				var man = Box("man" + i + "_" + j, j / 2 * 0.6f * door, 0, (j % 2 - 0.5f) * 0.6f, platforms[i], "Untagged", 0.5f, 1, 0.5f);
				With<Animation>(man);
				var follow = With<followTrain>(man);
				follow.menWalkTargets = targets;
				follow.signals = signals;
				follow.uiSprite = uiSprites[1];
			}
		}

		// The train: cab1 in station 0, its door trigger on the left, its cameras, and four coaches behind.
		var cab = Box("cab1", 0, 0, 0);
		With<Rigidbody>(cab);
		With<AudioSource>(cab);
		Box("inTrigger", -2.5f, 0, 0, cab, "Untagged", 1, 1, 1, true);
		pause.camras = new Camera[6];
		for (int i = 0; i < 6; i++)
			pause.camras[i] = With<Camera>(Make("cam" + i, (i % 3 - 1) * 3, 2 + i / 3, -6, cab, i == 0 ? "MainCamera" : "Untagged"));
		var engine = With<waypoints>(cab);
		(engine.next0, engine.next, engine.next1) = (next0, next, next1);
		engine.signals = signals;
		engine.uiSprites = uiSprites;
		engine.platformObjects = platforms;
		engine.controls = new[] { race.transform, brake.transform };
		var coaches = new Func<GameObject, Component>[] { o => With<waypoints1>(o), o => With<waypoints2>(o), o => With<waypoints3>(o), o => With<waypoints4>(o) };
		for (int i = 0; i < 4; i++)
		{
			var coach = Box("coach" + (i + 1), 0, 0, -2 * (i + 1));
			With<Rigidbody>(coach);
			var follow = coaches[i](coach);
			foreach (var (field, path) in new[] { ("next0", next0), ("next", next), ("next1", next1) })
				follow.GetType().GetField(field).SetValue(follow, path);
		}
	}
}
