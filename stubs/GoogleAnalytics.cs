// Plain stand-in for the Google Analytics plug-in: it remembers the screens logged and sends nothing.
using System;
using System.Collections.Generic;

public class GoogleAnalytics
{
	public static readonly GoogleAnalytics instance = new GoogleAnalytics();
	public readonly List<string> screens = new List<string>();

	public void LogScreen(string title)
	{
		screens.Add(title);
		Console.WriteLine("Screen logged: " + title);
	}
}
