namespace QuareDor.Api {

	/// <summary>
	/// The category of an item in a level file, by name.
	/// </summary>
	public enum LevelObjectCategory {
		FLOOR,
		UNDESTROYABLE_WALL,
		DESTROYABLE_WALL,
		PICKABLE_ITEM,
		CHARACTER
	}
}
