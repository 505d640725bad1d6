using System.Collections.Generic;

namespace QuareDor
{
	/// <summary>
	/// The game's constants and the player's saved gold, diamonds and progress.
	/// </summary>
	public interface ICommonConfig
	{
		List<World> worlds { get; }
		string prefabsLocation { get; }
		string characterLocationPlayer { get; }
		string characterLocationNPC { get; }
		string npcSuffix { get; }
		string playerSuffix { get; }
		float bombExplosionDuration { get; }
		int playerGold { get; set; }
		int playerDiamonds { get; set; }
		string levelCompleted { get; }
	}
}
