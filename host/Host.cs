// The start: a console host that does the Unity player's part. It registers the game's scenes in build
// order (Scenes.cs), runs as Android on an 800x480 screen, loads "Main Menu" and plays the typed
// commands of the README, one a line, until the input ends or the game quits. It adds no game rule:
// all that happens comes from src/.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Host
{
	static void Main()
	{
		Start();
		string line;
		while (!Player.quit && (line = Console.ReadLine()) != null)
			Do(line);
	}

	public static void Start()
	{
		if (Player.scenes.Count == 0) Scenes.Register();
		PlayerPrefs.DeleteAll();
		Application.platform = RuntimePlatform.Android;
		Time.timeScale = 1;
		Player.quit = false;
		Application.LoadLevel("Main Menu");
		Player.Frame();
	}

	public static void Do(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		try
		{
			switch (words[0])
			{
				case "tap":
					Input.mousePosition = Point(words[1]);
					Run(1);
					Input.mouseButtonUp = true;
					Run(1);
					break;
				case "touch":
					var touch = new Touch { position = Point(words[1]), phase = Enum.Parse<TouchPhase>(words[2]) };
					Input.touches = new[] { touch };
					Run(words.Length > 3 ? int.Parse(words[3]) : 1);
					break;
				case "key":
					Input.keyDown = Enum.Parse<KeyCode>(words[1]);
					Run(1);
					break;
				case "wait":
					Run(Math.Max(1, (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Player.frameTime)));
					break;
				case "prefs":
					foreach (var pref in PlayerPrefs.all) Console.WriteLine(pref.Key + " = " + pref.Value);
					break;
				case "find":
					Find(words[1]);
					break;
				default:
					Console.WriteLine("Unknown command: " + line);
					break;
			}
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is KeyNotFoundException)
		{
			Console.WriteLine("Can't take \"" + line + "\": " + e.Message);
		}
	}

	static void Run(int frames)
	{
		for (int i = 0; i < frames && !Player.quit; i++) Player.Frame();
		Input.touches = new Touch[0];
		Input.mouseButtonUp = false;
		Input.keyDown = KeyCode.None;
	}

	// Where the named active object is on screen, through the camera that the scene's scripts ray through.
	static Vector3 Point(string name)
	{
		var target = GameObject.Find(name) ?? throw new KeyNotFoundException("no active object named " + name);
		var camera = GameObject.Find("HudCamera")?.GetComponent<Camera>() ?? Camera.main;
		return camera.WorldToScreenPoint(target.transform.position);
	}

	static void Find(string name)
	{
		var o = Player.objects.FindLast(x => x.name == name) ?? throw new KeyNotFoundException("no object named " + name);
		var state = new List<string> { "active " + o.activeInHierarchy, "position " + o.transform.position };
		if (o.GetComponent<SpriteRenderer>() is SpriteRenderer sprite) state.Add("color " + sprite.color);
		if (o.GetComponent<Animation>()?.lastPlayed is string animation) state.Add("animation " + animation);
		if (o.GetComponent<AudioSource>() is AudioSource audio && audio.lastPlayed != null) state.Add("sound " + audio.lastPlayed.name + (audio.isPlaying ? "" : " (stopped)"));
		if (o.GetComponent<TextMesh>() is TextMesh text) state.Add("text \"" + text.text + "\"");
		if (o.GetComponent<Light>() is Light light) state.Add("light " + (light.enabled ? "on" : "off") + ", shadows " + light.shadows);
		if (o.GetComponent<Camera>() is Camera camera) state.Add("camera " + (camera.enabled ? "enabled" : "disabled"));
		Console.WriteLine(name + ": " + string.Join(", ", state));
	}
}
