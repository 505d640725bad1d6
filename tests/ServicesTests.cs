/*
 * Tests drive the games-services and Game Center singletons through sign-in, sign-out,
 * achievements and scores. They read the effects back from Local.calls, Host.log and the settings
 * table in config.db. Sign-in completes only when Host.Frame advances a frame, so SignedIn pairs
 * Authenticate with that frame. Whatever is reported before sign-in must not reach the platform,
 * and the later asserts check the exact calls in order.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class ServicesTests : Stage
{
	/// <summary>
	/// Returns the shared instance one frame after Authenticate, when the sign-in result arrives.
	/// Whether it succeeded depends on Local.signInSucceeds, which a test may set beforehand.
	/// </summary>
	private static GamesServicesManager SignedIn()
	{
		GamesServicesManager games = GamesServicesManager.Instance;
		games.Authenticate();
		Host.Frame();
		return games;
	}

	[Fact]
	public void SigningInSavesAutoSignAndTheNameAndIgnoresCallsMeanwhile()
	{
		GamesServicesManager games = GamesServicesManager.Instance;

		games.Authenticate();
		// A second call while the first is pending only logs a warning, and Assert.Single below
		// confirms just one Authenticate reached the platform.
		games.Authenticate();
		Assert.True(games.Authenticating);
		Assert.Contains("Warning: Ignoring repeated call to Authenticate().", Host.log);
		Host.Frame();

		Assert.True(games.Authenticated);
		Assert.Equal("Local player", games.PlayerName);
		Assert.Equal("Connected", games.Message);
		// Compared as 1L because the settings column comes back from the query as a 64-bit
		// integer.
		Assert.Equal(1L, Setting("gamesAutoSign"));
		Assert.Single(Local.calls, "Authenticate");

		games.SignOut();
		Assert.False(games.Authenticated);
		Assert.Equal(string.Empty, games.PlayerName);
	}

	[Fact]
	public void AFailedSignInSavesAutoSignOff()
	{
		// Auto sign-in is switched on first, so the later 0 shows the failure overwrote it rather
		// than leaving a default.
		new SqliteDatabase("config.db").ExecuteNonQuery("UPDATE settings SET gamesAutoSign = 1");
		Local.signInSucceeds = false;

		GamesServicesManager games = SignedIn();

		Assert.False(games.Authenticated);
		Assert.Equal("Sign in", games.Message);
		Assert.Equal(0L, Setting("gamesAutoSign"));
		Assert.Contains("Warning: Failed to sign in with Google Play Games.", Host.log);
	}

	[Fact]
	public void AchievementsUnlockOnceAndIncrementsWaitForASignIn()
	{
		GamesServicesManager games = GamesServicesManager.Instance;
		// None of these may reach the platform yet: the unlock is dropped, but the increment of 2
		// is held and returns in the total below.
		games.UnlockAchievement("unlock-before-sign-in");
		games.IncrementAchievement(GamesServicesManager.Achievements.CollectingBombs, 2);
		games.FlushAchievements(true);
		games.PostScore(100, 9);
		Assert.DoesNotContain(Local.calls, c => c.StartsWith("Report") || c.StartsWith("Increment"));

		games = SignedIn();
		// The repeated unlock reports 100 once. The held 2 plus 3 is flushed once as 5, though
		// FlushAchievements runs twice. Only PostScore(700, 9) yields a ReportScore.
		games.UnlockAchievement("unlock-once");
		games.UnlockAchievement("unlock-once");
		games.IncrementAchievement(GamesServicesManager.Achievements.CollectingBombs, 3);
		games.FlushAchievements(true);
		games.FlushAchievements(true);
		games.PostScore(100, 3);
		games.PostScore(700, 9);

		Assert.Equal(new[] { "ReportProgress unlock-once 100", "IncrementAchievement <ACHIEVEMENT_ID_BOMBS> 5", "ReportScore <LEADERBOARD_ID_BOSS01> 700" },
			Local.calls.Where(c => c != "Authenticate"));
	}

	[Fact]
	public void GoldAndDiamondIncrementsCountOnlyOnAWin()
	{
		GamesServicesManager games = SignedIn();
		games.IncrementAchievement(GamesServicesManager.Achievements.CollectingGold[0], 2);
		games.IncrementAchievement(GamesServicesManager.Achievements.CollectingDiamonds[2], 1);
		games.IncrementAchievement(GamesServicesManager.Achievements.CollectingFlames, 4);
		// Flushing with false drops the pending gold 2 and diamond 1 but still sends flames 4. The
		// true flush then sends only the gold 3 added since.
		games.FlushAchievements(false);
		games.IncrementAchievement(GamesServicesManager.Achievements.CollectingGold[0], 3);
		games.FlushAchievements(true);

		Assert.Equal(new[] { "IncrementAchievement <ACHIEVEMENT_ID_FLAMES> 4", "IncrementAchievement <ACHIEVEMENT_ID_GOLD_1> 3" },
			Local.calls.Where(c => c.StartsWith("Increment")));
	}

	[Fact]
	public void GameCenterSignsInOnFirstUseAndKeepsAchievementProgress()
	{
		GameCenterManager center = GameCenterManager.Instance;
		string shop = GameCenterManager.Achievements.VisitShop;
		// Before authentication, reporting returns false and the reset loads nothing.
		// ShowAchievementUI starts the sign-in, which finishes on the next frame.
		Assert.False(center.ReportAchievementProgress(shop, 50));
		center.ResetAchievements();
		Assert.DoesNotContain("LoadAchievements", Local.calls);
		center.ShowAchievementUI();
		Host.Frame();
		Assert.True(center.Authenticated());
		Assert.Contains("ShowDefaultAchievementCompletionBanner True", Local.calls);

		// Progress accumulates: 50, plus 25 gives 75, plus 25 gives 100. A later report of 10
		// still returns true but sends nothing. After the reset, adding 10 reports 10, so the kept
		// total was cleared.
		Assert.True(center.ReportAchievementProgress(shop, 50));
		Assert.True(center.AddAchievementProgress(shop, 25));
		Assert.True(center.AddAchievementProgress(shop, 25));
		Assert.True(center.ReportAchievementProgress(shop, 10));
		center.ResetAchievements();
		center.AddAchievementProgress(shop, 10);
		center.PostScore(300, 9);
		center.ShowLeaderboardUI();

		// Authenticate, LoadAchievements and banner calls are filtered out so only progress,
		// reset, score and UI calls are compared.
		Assert.Equal(new[] { "ResetAllAchievements", "ReportProgress dl_ach_shopwindow 50", "ReportProgress dl_ach_shopwindow 75", "ReportProgress dl_ach_shopwindow 100",
			"ResetAllAchievements", "ReportProgress dl_ach_shopwindow 10", "ReportScore dl_lb_boss01 300", "ShowLeaderboardUI" },
			Local.calls.Where(c => c != "Authenticate" && c != "LoadAchievements" && !c.Contains("Banner")));
	}
}
