namespace QuareDor.Api {

	/// <summary>
	/// Reads a part of a "world-level" id such as "0-9".
	/// </summary>
	public static class WorldLevelExtractor {

		/// <returns>The world for index 0, the level for index 1.</returns>
		/// <param name="index">Index of the part.</param>
		/// <param name="worldLevel">World-level id.</param>
		public static string getWorldLevel(int index, string worldLevel) {
			return worldLevel.Split('-')[index];
		}
	}
}
