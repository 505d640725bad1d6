/*
 * Exposes read-write gold and diamond collectable counts for injection.
 */
namespace QuareDor
{
	public interface ICollectablesModel
	{
		int goldCollectablesCount { get; set; }
		int diamondCollectablesCount { get; set; }
	}
}
