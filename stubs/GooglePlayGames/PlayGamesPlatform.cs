// Sign-in stand-in (not Google Play Games): the engine stand-in's local platform, made Social.Active by
// Activate, with the increments and sign-out the project calls. Every call is recorded in Local.calls.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : Local
	{
		public static bool DebugLogEnabled { get; set; }

		/// <summary>A new platform the first time, the active one after.</summary>
		public static PlayGamesPlatform Activate()
		{
			if (!(Social.Active is PlayGamesPlatform))
			{
				Social.Active = new PlayGamesPlatform();
			}
			return (PlayGamesPlatform)Social.Active;
		}

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			callback(Record("IncrementAchievement " + achievementID + " " + steps));
		}
	}
}

// The project's files name these namespaces in using directives; nothing in them is called.
namespace GooglePlayGames.BasicApi
{
	internal static class Namespace
	{
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	internal static class Namespace
	{
	}
}
