// Plain stand-in for the ads handler plug-in: it remembers the ads loaded and shows nothing.
using System;

public class AdsHandler
{
	public static readonly AdsHandler Instance = new AdsHandler();
	public int adsLoaded;

	public void LoadAd()
	{
		adsLoaded++;
		Console.WriteLine("Ad: ad loaded");
	}
}
