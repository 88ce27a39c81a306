// Stands in for FlurryAndroid, the metrics service plugin (Flurry Analytics for Android).
// It sends nothing: it prints each session start and event with its parameters.
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool initializeInMainThread, bool enableTestAds)
	{
		Engine.Print("flurry: onStartSession " + apiKey);
	}

	public static void logEvent(string eventName)
	{
		Engine.Print("flurry: logEvent " + eventName);
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters)
	{
		Engine.Print("flurry: logEvent " + eventName + " " + string.Join(" ", parameters.Select(p => p.Key + "=" + p.Value)));
	}
}
