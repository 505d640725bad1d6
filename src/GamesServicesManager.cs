/*
 * Wraps Google Play Games through Unity's Social API. Authenticate activates PlayGamesPlatform and
 * signs in, saving the result as gamesAutoSign in config.db. Every other service call first checks
 * Authenticated. Full unlocks are sent at once and remembered for the session, while step
 * achievements are summed locally by IncrementAchievement and sent together by FlushAchievements.
 * The player name, image and status message are kept in fields for the UI to read.
 */
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using QuareDor.Api;

public class GamesServicesManager
{
	/// <summary>
	/// The grouped ids such as CollectingGold hold three entries each, which FlushAchievements
	/// compares by index.
	/// </summary>
	public class Achievements
	{
		public const string FinishFirstLevel = "<ACHIEVEMENT_ID_FINISH_FIRST_LEVEL>";
		public const string VisitShop = "<ACHIEVEMENT_ID_VISIT_SHOP>";
		public const string DefeatBoss = "<ACHIEVEMENT_ID_DEFEAT_BOSS>";
		public static string[] CollectingGold = new string[] {"<ACHIEVEMENT_ID_GOLD_1>", "<ACHIEVEMENT_ID_GOLD_2>", "<ACHIEVEMENT_ID_GOLD_3>"};
		public static string[] CollectingDiamonds = new string[] {"<ACHIEVEMENT_ID_DIAMONDS_1>", "<ACHIEVEMENT_ID_DIAMONDS_2>", "<ACHIEVEMENT_ID_DIAMONDS_3>"};
		public const string CollectingBombs = "<ACHIEVEMENT_ID_BOMBS>";
		public const string CollectingSpeed = "<ACHIEVEMENT_ID_SPEED>";
		public const string CollectingFlames = "<ACHIEVEMENT_ID_FLAMES>";
		public static string[] ForKilledEnemies = new string[] { "<ACHIEVEMENT_ID_ENEMIES_1>", "<ACHIEVEMENT_ID_ENEMIES_2>", "<ACHIEVEMENT_ID_ENEMIES_3>" };
		public const string UseDetonator = "<ACHIEVEMENT_ID_DETONATOR>";
		public const string UseTNT = "<ACHIEVEMENT_ID_TNT>";
		public const string UseShield = "<ACHIEVEMENT_ID_SHIELD>";
		public const string ExplosiveBox = "<ACHIEVEMENT_ID_EXPLOSIVE_BOX>";
		public const string MaxHealth = "<ACHIEVEMENT_ID_MAX_HEALTH>";
		public const string MaxPower = "<ACHIEVEMENT_ID_MAX_POWER>";
	}
	
	/// <summary>
	/// Set while the sign-in callback is pending, so Authenticate ignores repeated calls.
	/// </summary>
	private bool mAuthenticating = false;
	//It's saved for the unlocked achievements
	private Dictionary<string, bool> mUnlockedAchievements = new Dictionary<string, bool>();
	//Keep your progress achievements to the increments
	private Dictionary<string, int> mPendingIncrements = new Dictionary<string, int>();
	/// <summary>
	/// Status text: "Connected" after a successful sign-in, "Sign in" otherwise.
	/// </summary>
	private string _message = "Sign in";
	private string _playerName = string.Empty;
	private Texture2D _playerImage;

	/// <summary>
	/// Created when the type loads, so Instance never returns null and needs no lock.
	/// </summary>
	private static GamesServicesManager staticInstance = new GamesServicesManager();
	private static string[] leaderboards = { "<LEADERBOARD_ID_BOSS01>" };

	public static GamesServicesManager Instance
	{
		get
		{
			return staticInstance;
		}
	}

	// All game achievements to complete
	private void UnlockProgressBasedAchievements()
	{
	}

	/// <summary>
	/// Only level 9 posts a score, to leaderboards[0]; every other level is ignored.
	/// </summary>
	public void PostScore(int score, int level)
	{
		switch(level)
		{ 
		case 9:
			ReportScore(score, leaderboards[0]);
			break;
		}

	}
	public void ReportScore(int score, string leadId)
	{
		if (this.Authenticated)
		{
			// The callback is empty, so a failed report is neither retried nor logged.
			Social.ReportScore(score, leadId, success =>
			                                   {
			});
		}
    }
	/// <summary>
	/// Unlock the given achievement
	/// </summary>
	public void UnlockAchievement(string achId)
	{
		if (this.Authenticated)
		{
			// Report the achievement with 100% complete
			if (!mUnlockedAchievements.ContainsKey (achId)) 
			{
				Social.ReportProgress(achId, 100.0f, success =>
			    {
			    });
			    // Recorded right after the request is sent, without waiting for the callback.
			    // Later calls for the same id in this session send nothing, even if this report
			    // failed.
			    mUnlockedAchievements[achId] = true;
			}
		}
	}
	/// <summary>
	/// Steps to the increment of stage
	/// </summary>
	/// <param name="achId">Ach identifier.</param>
	/// <param name="steps">Steps.</param>
	public void IncrementAchievement(string achId, int steps)
	{
			// Steps are summed locally. For example, calls with 3 and then 2 leave 5 pending for
			// the id. Nothing is sent until FlushAchievements, and no sign-in is needed to queue
			// steps.
			if (mPendingIncrements.ContainsKey(achId)) {
				steps += mPendingIncrements[achId];
			}
			mPendingIncrements[achId] = steps;
	}
	/// <summary>
	/// Updates the achievements on the server
	/// </summary>
	public void FlushAchievements(bool condWinning)
	{
		if (this.Authenticated)
		{
			foreach (string id in mPendingIncrements.Keys)
			{
				// When condWinning is false, the three gold and three diamond ids are not sent,
				// though their totals are still discarded by the Clear below.
				if(!condWinning)
				{
					if (id != Achievements.CollectingGold [0] && id != Achievements.CollectingGold [1] && id != Achievements.CollectingGold [2]
					    && id != Achievements.CollectingDiamonds [0] && id != Achievements.CollectingDiamonds [1] && id != Achievements.CollectingDiamonds [2])
					{
						// The cast assumes Authenticate has already made PlayGamesPlatform the
						// active social platform.
						PlayGamesPlatform gpgs = (PlayGamesPlatform)Social.Active;
						gpgs.IncrementAchievement (id, mPendingIncrements [id], (bool success) => {
						});
					}
				}
				else
				{
					PlayGamesPlatform gpgs = (PlayGamesPlatform)Social.Active;
					gpgs.IncrementAchievement (id, mPendingIncrements [id], (bool success) => {
					});
				}
			}
			// Clearing comes after the loop because changing the dictionary while enumerating its
			// keys would throw. When not authenticated, pending steps are kept for a later flush.
			mPendingIncrements.Clear();
		}
	}
	
	public void Authenticate()
	{
		// Skipped while already signed in or while an earlier sign-in callback is still pending.
		if (this.Authenticated || this.Authenticating)
		{
			Debug.LogWarning("Ignoring repeated call to Authenticate().");
			return;
		}
		
		// Enable this for debugging
		PlayGamesPlatform.DebugLogEnabled = false;
		// Activate must run before Social.localUser.Authenticate so the request goes to Play
		// Games.
		PlayGamesPlatform.Activate();
		
		mAuthenticating = true;
		// Authenticate
		Social.localUser.Authenticate((bool success) =>
		                              {
			
			mAuthenticating = false;
			if (success)
			{
				_playerName = Social.localUser.userName;
				if (Social.localUser.image != null)
				{
					_playerImage = Social.localUser.image;
				}
				
				_message = "Connected";
				// Stores 1 after a successful sign-in; the failure branch stores 0.
				SqliteDatabase sqlDB = new SqliteDatabase("config.db");
				string query = "UPDATE 'settings' SET gamesAutoSign = 1";
				sqlDB.ExecuteNonQuery(query);
				
			}
			else
			{
				_playerName = string.Empty;
				_playerImage = null;
				_message = "Sign in";

				SqliteDatabase sqlDB = new SqliteDatabase("config.db");
				string query = "UPDATE 'settings' SET gamesAutoSign = 0";
				sqlDB.ExecuteNonQuery(query);
				Debug.LogWarning("Failed to sign in with Google Play Games.");
			}
			
		});
	}
	/// <summary>
	/// Sign out form the gamer account
	/// </summary>
	public void SignOut()
	{
		((PlayGamesPlatform)Social.Active).SignOut();
		// SignOut leaves _playerImage as it was.
		_message = "Sign in";
		_playerName = string.Empty;
	}
	
	public void ShowAchievementsUI()
	{
		if (this.Authenticated)
		{
			Social.ShowAchievementsUI();
		}
	}
	
	public void ShowLeaderboardUI()
	{
		if (this.Authenticated)
		{
			Social.ShowLeaderboardUI();
        }
	}
	
	public bool Authenticating
	{
		get
		{
			return mAuthenticating;
		}
	}
	
	public bool Authenticated
	{
		get
		{
			// Read from the active platform on each call rather than cached here.
			return Social.Active.localUser.authenticated;
		}
	}
	
	public string PlayerName
	{
		get
		{
			return _playerName;
		}
	}
		
	public Texture2D PlayerImage
	{
		get
		{
			return _playerImage;
		}
	}
		
	public string Message
	{
		get
		{
			return _message;
		}
	}
}
