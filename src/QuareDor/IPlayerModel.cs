/*
 * Exposes the player's Power, HP, shield, and the detonator and TNT flags.
 */
namespace QuareDor
{
	public interface IPlayerModel
	{
		int Power { get; set; }
		int HP { get; set; }
		bool hasDetonator { get; set; }
		bool hasTNT { get; set; }
		int shield { get; set; }
	}
}
