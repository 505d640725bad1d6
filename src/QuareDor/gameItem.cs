/*
 * Item kinds, numbered Power 0 through Diamond 5 by declaration order.
 */
namespace QuareDor
{
	public enum gameItem
	{
		Power,
		Flame,
		Bomb,
		Speed,
		Gold,
		Diamond
	}
}
