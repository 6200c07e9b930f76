// Plain stand-in for the AdMob ad plug-in: it remembers the interstitials loaded and shown and shows
// nothing.
using System;

public class AdmobAd
{
	static readonly AdmobAd instance = new AdmobAd();
	public int interstitialsLoaded, interstitialsShown;

	public static AdmobAd Instance() { return instance; }

	public void LoadInterstitialAd(bool preload)
	{
		interstitialsLoaded++;
		Console.WriteLine("Ad: interstitial loaded");
	}

	public void ShowInterstitialAd()
	{
		interstitialsShown++;
		Console.WriteLine("Ad: interstitial shown");
	}
}
