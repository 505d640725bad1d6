// Analytics stand-in (not Google Analytics): records what it is given, a line a call.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	/// <summary>Stand-in-only: "Screen name" or "category action label value", in order.</summary>
	public readonly List<string> logged = new List<string>();

	public void LogScreen(string title)
	{
		logged.Add("Screen " + title);
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		logged.Add(eventCategory + " " + eventAction + " " + eventLabel + " " + value);
	}
}
