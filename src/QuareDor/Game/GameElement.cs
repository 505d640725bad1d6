namespace QuareDor.Game
{
	/// <summary>
	/// Names of the game context's holder objects and object pools.
	/// </summary>
	public enum GameElement
	{
		LEVEL_HOLDER,
		PLAYER_HOLDER,
		NPC_HOLDER,
		WAYPOINT_NETWORK_HOLDER,
		BOMBS_HOLDER,
		EXPLOSIONS_HOLDER,
		ITEMS_HOLDER,
		BOMB_OBJECT,
		BOMB_EXPLOSION_OBJECT_POOL
	}
}
