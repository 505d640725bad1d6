/*
 * Holds the folder/file path LoadLevelCommand last loaded.
 */
namespace QuareDor
{
	public class GameModel : IGameModel
	{
		public string loadedLevelPath { get; set; }
	}
}
