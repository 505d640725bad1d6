namespace QuareDor.Api {
	using System;

	/// <summary>
	/// Score and counters of the level being played, and the best score of each level in the
	/// `score` table.
	/// </summary>
	public static class Score {
		public static int score = 0;
		public static int collectibleMax = 0;
		public static int collectibleCounter = 0;
		public static int enemyMax = 0;
		public static int enemyCounter = 0;

		/// <summary>
		/// Saves the current score for the level when it beats the saved one.
		/// </summary>
		public static void saveScoreForLevel(string level) {
			SqliteDatabase sqlDB = new SqliteDatabase("config.db");
			sqlDB.ExecuteNonQuery("INSERT OR IGNORE INTO `score` (level, score) VALUES (@p0, @p1)", level, score);
			sqlDB.ExecuteNonQuery("UPDATE `score` SET score = @p1 WHERE level = @p0 AND score < @p1", level, score);
		}

		/// <returns>The saved best score of the level, 0 when none is saved.</returns>
		public static int getScoreForLevel(string level) {
			SqliteDatabase sqlDB = new SqliteDatabase("config.db");
			DataTable result = sqlDB.ExecuteQuery("SELECT score FROM `score` WHERE level = @p0", level);
			return result.Rows.Count > 0 ? Convert.ToInt32(result[0]["score"]) : 0;
		}
	}
}
