using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the host's scenes as a player would, through its commands; each test starts from a clean state.
public abstract class Play
{
	readonly StringWriter output = new StringWriter();

	protected Play()
	{
		Console.SetOut(output);
		Screen.width = 800;
		Screen.height = 480;
		Host.Start();
	}

	// What the stand-ins printed: scene loads, URLs, ads, screens, Java calls, Debug.Log.
	protected string Out => output.ToString();

	protected static void Do(params string[] commands)
	{
		foreach (var command in commands) Host.Do(command);
	}

	protected static GameObject Find(string name) => Player.objects.FindLast(o => o.name == name);
	protected static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();
	protected static int Pref(string key) => PlayerPrefs.GetInt(key);

	// Opens level n from the level selection and, unless told not to, waits while station 0 boards.
	protected static void Level(int n, bool board = true)
	{
		PlayerPrefs.SetInt("UnlockedLevel", n);
		Do("tap playButton", "wait 2.1", "tap level" + n, board ? "wait 3" : "wait 0.1");
	}

	protected static void GameOver(string result, int level, int unlocked = 20)
	{
		PlayerPrefs.SetString("GameOver", result);
		PlayerPrefs.SetInt("Level", level);
		PlayerPrefs.SetInt("UnlockedLevel", unlocked);
		Application.LoadLevel("Game Over");
		Player.Frame();
	}

	static readonly float[] stationZ = { 0, 30, 60, 90, 120, 90, 60 };

	// Drives as a player: stops and boards at each station and runs on at about `cruise` between them.
	protected static void Drive(Func<bool> until, float cruise = 1.5f)
	{
		for (int frame = 0; frame < 20000 && !until(); frame++)
		{
			var cab = Find("cab1").transform.position;
			float v = PlayerPrefs.GetFloat("speed");
			bool inStation = Pref("walk") == 1, boarding = inStation && Pref("menCount") < 4;
			int station = (Pref("gameC") + (inStation ? 0 : 1)) % 7;
			float d = Math.Abs(cab.z - stationZ[station]) + (Math.Abs(cab.x - (station < 4 ? 0 : 60)) > 5 ? 100 : 0);
			string pedal = boarding ? (d < v * v / 4.8f + 0.3f ? (v != 0 ? "brake" : null) : v < 0.5f ? "race" : null)
				: !inStation && v > 1 && d < (v * v - 1) / 4.8f + 4 && d < 15 ? "brake"
				: v < cruise ? "race" : null;
			Do(pedal == null ? "wait 0" : "touch " + pedal + " Moved");
		}
	}
}
