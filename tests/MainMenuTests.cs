using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MainMenuTests
{
	[Fact]
	public void MenuStartSetsPrefsAndHidesSettings()
	{
		PlayerPrefs.DeleteAll();
		Player.scenes.Clear();
		Application.platform = RuntimePlatform.Android;
		GameObject settings = null;
		Player.scenes.Add(("Main Menu", () =>
		{
			var camera = new GameObject("Main Camera") { tag = "MainCamera" };
			camera.AddComponent<Camera>();
			var menu = new GameObject("menu").AddComponent<MainMenu>();
			menu.settings = settings = new GameObject("settings");
		}));
		int loaded = AdmobAd.Instance().interstitialsLoaded;
		Application.LoadLevel("Main Menu");
		Player.Frame();

		Assert.Equal(loaded + 1, AdmobAd.Instance().interstitialsLoaded);
		Assert.Equal(1, PlayerPrefs.GetInt("Quality"));
		Assert.Equal(0, PlayerPrefs.GetInt("check"));
		Assert.Equal(1, PlayerPrefs.GetInt("Vehicle"));
		Assert.Equal(1, PlayerPrefs.GetInt("start"));
		Assert.False(settings.activeSelf);
		Assert.Equal("Main Menu", GoogleAnalytics.instance.screens[^1]);
		Assert.Equal(-1, Screen.sleepTimeout);
	}
}
