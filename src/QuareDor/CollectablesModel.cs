/*
 * Holds gold and diamond collectable counts, each starting at zero.
 */
namespace QuareDor
{
	public class CollectablesModel : ICollectablesModel
	{
		public int goldCollectablesCount { get; set; }
		public int diamondCollectablesCount { get; set; }
	}
}
