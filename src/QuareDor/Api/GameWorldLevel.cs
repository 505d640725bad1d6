/*
 * Static state for the level being played, shared by every script that reads it (HealthBar reads
 * power). Values persist across scene loads until code resets them.
 */
namespace QuareDor.Api {

	/// <summary>
	/// State of the currently played world level
	/// </summary>
	public static class GameWorldLevel {
		public static string currentWorldLevel = string.Empty;
		public static string value = string.Empty;
		public static int hp = 3;
		public static int power = 1;
		public static WinningCondition wincon = WinningCondition.KILLENEMIES;
		public static int pandaKidCounter = 0;
		public static int enemyCounter = 0;
		public static int torchCounter = 0;
		public static bool[] increasedPowerups = new bool[3];
		public static bool showad = false;
	}
}
