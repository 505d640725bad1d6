using UnityEngine;
using UnityEngine.SocialPlatforms;

using UnityEngine.SocialPlatforms.GameCenter;

public class GameCenterManager
{
	private static GameCenterManager instance;
	public class Achievements
	{
		public const string FinishFirstLevel = "dl_ach_firstLevel";
		public const string VisitShop = "dl_ach_shopwindow";
		public const string DefeatBoss = "dl_ach_boss";
		public static string[] CollectingGold = new string[] {"dl_ach_1kgold", "dl_ach_5kgold", "dl_ach_10kgold"};
		public static string[] CollectingDiamonds = new string[] {"dl_ach_10diamonds", "dl_ach_50diamonds", "dl_ach_100diamonds"};
		public const string CollectingBombs = "dl_ach_40bombs";
		public const string CollectingSpeed = "dl_ach_30speed";
		public const string CollectingFlames = "dl_ach_50flames";
		public static string[] ForKilledEnemies = new string[] { "dl_ach_10enemies", "dl_ach_50enemies", "dl_ach_250enemies" };
		public const string UseDetonator = "dl_ach_controlled_detonation";
		public const string UseTNT = "dl_ach_tnt";
		public const string UseShield = "dl_ach_untouchable";
		public const string ExplosiveBox = "dl_ach_explosivebox";
		public const string MaxHealth = "dl_ach_4health";
		public const string MaxPower = "dl_ach_4power";
	}


	private static string[] leaderboards = { "dl_lb_boss01" };

	/// <summary>
	/// Only the first access creates the instance and starts authentication. Later reads return the
	/// same object without calling Initialize again.
	/// </summary>
	public static GameCenterManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameCenterManager();
				instance.Initialize();
			}
			return instance;
		}
	}

	// Current achievements users
	private IAchievement[] achievements;

	public void Initialize()
	{
		if(!this.Authenticated())
		{
			Social.localUser.Authenticate(ProcessAuthentication);
		}
	}

	//Check whether the user has been authenticated
	public bool Authenticated()
	{
		if(Social.localUser.authenticated)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public void ShowAchievementUI()
	{
		if (Authenticated())
		{
			Social.ShowAchievementsUI();
		}
	}

	public void ShowLeaderboardUI()
	{
		if (Authenticated())
		{
			Social.ShowLeaderboardUI();
		}
    }

    /// <summary>
    /// Only level 9 has a leaderboard, so scores for every other level are dropped.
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

    public void ReportScore(long score, string leaderBoardID)
	{
	    if (Social.localUser.authenticated)
	    {
            Social.ReportScore(score, leaderBoardID, success => {
            });
	    }
	}

	//Calculate the percentage of the achievement or trophy
	public bool AddAchievementProgress(string achievementID , float percentageToAdd)
	{
		// Progress is cumulative: with 40% cached and 25 added, 65 is reported. With no cached
		// entry, the added amount is reported as the total.
		IAchievement achievement = GetAchievement(achievementID);
		if (achievement != null)
		{
			// percentCompleted is a double, so the cast keeps the sum in the float the report call
			// takes.
			return ReportAchievementProgress(achievementID , (float)achievement.percentCompleted+percentageToAdd);
		}
		else
		{
			return ReportAchievementProgress(achievementID , percentageToAdd);	
		}
	}

	//function to report when an achievement unlock
	public bool ReportAchievementProgress(string achievementID , float progressCompleted)
	{
		if (Social.localUser.authenticated)
		{
			// An achievement already marked complete is not reported again and still counts as
			// success. The check uses the cached list, which stays empty until the first load
			// callback runs.
			if(!IsAchievementComplete(achievementID))
			{
				// The platform may answer later; until it does, the report counts as sent.
				bool? success = null;
				Social.ReportProgress(achievementID, progressCompleted , result => 
				{
					if(result)
					{
						success = true;
						// When report is success, refresh data from user game center account
						LoadAchievements(); 
					}
					else{
						success = false;
					}
				});
				
				// False comes back only when the callback ran before this line with a failed
				// result.
				return success ?? true;
			}
			else
			{
				return true;
			}
		}
		else
			return false;
	}

	//Reset achievement for testing purpose only
	public void ResetAchievements()
	{
		GameCenterPlatform.ResetAllAchievements (ResetAchievementsHandler);
	}

	//Load user game center account achievement list
	private void LoadAchievements()
	{
		Social.LoadAchievements(ProcessLoadedAchievements);
	}

	//function to process authentication
	void ProcessAuthentication(bool success)
	{
		if(success)
		{
			LoadAchievements();
			// Active default banner pop up when achievement unlock
			GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
		}
	}

	//To load user achievement data from local game object
	void ProcessLoadedAchievements(IAchievement[] achievements)
	{
		// Need to clear existing achievements object
		if(this.achievements != null)
		{
			this.achievements = null;
		}
		
		// An empty result leaves the cache null, so every achievement then looks unknown and
		// incomplete.
		if(achievements.Length != 0)
		{
			this.achievements = achievements;
		}
	}

	//Check whether the achievement is completed
	private bool IsAchievementComplete(string achievementID)
	{
		if(achievements!= null)
		{
			foreach (var item in achievements) 
			{
				if(item.id == achievementID)
				{
					if(item.completed == true)
						return true;
				}
			}
		}
		return false;
	}

	//get archievement from achievement ID
	private IAchievement GetAchievement(string achievementID)
	{
		if(achievements!= null)
		{
			foreach (var item in achievements) 
			{
				if(item.id == achievementID)
				{
					return item;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// After a successful reset the cache is dropped first, so stale completion flags cannot block
	/// reports while the reload is pending.
	/// </summary>
	void ResetAchievementsHandler(bool status)
	{
		if(status)
		{
			if(achievements != null)
			{
				achievements = null;
			}
			// Must reload from scratch
			LoadAchievements();
		}
	}
}
