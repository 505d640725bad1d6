namespace QuareDor.Api {

	/// <summary>
	/// What the player has to do to win the level.
	/// </summary>
	public enum WinningCondition {
		KILLENEMIES
	}
}
