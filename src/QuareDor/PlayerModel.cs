/*
 * Plain injectable store of the player's power, health, shield and item flags.
 */
namespace QuareDor
{
	public class PlayerModel : IPlayerModel
	{
		public int Power { get; set; }
		public int HP { get; set; }
		public bool hasDetonator { get; set; }
		public bool hasTNT { get; set; }
		public int shield { get; set; }
	}
}
