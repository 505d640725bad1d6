/*
 * Turns the selected world-level id into a level path, starts that level, then switches the UI to
 * the game state. For the id "0-1", w is 0 and l is 1, giving worlds[0].folder + "/" +
 * levels[1].file, which is "world01/level02" with CommonConfig's list.
 */
using strange.extensions.command.impl;
using QuareDor.Api;
using QuareDor.UI;

namespace QuareDor.Game
{
	/// <summary>
	/// Starts the level picked in the menu, GameWorldLevel.currentWorldLevel, as the UI's start button
	/// does.
	/// </summary>
	public class GameStartCommand : Command
	{
		[Inject]
		public ICommonConfig commonConfig { get; set; }

		[Inject]
		public GlobalStartGameSignal globalStartGameSignal { get; set; }

		[Inject]
		public GlobalUIStatusSignal changeUIStateSignal { get; set; }

		public override void Execute()
		{
			int w = int.Parse(WorldLevelExtractor.getWorldLevel(0, GameWorldLevel.currentWorldLevel));
			int l = int.Parse(WorldLevelExtractor.getWorldLevel(1, GameWorldLevel.currentWorldLevel));
			globalStartGameSignal.Dispatch(commonConfig.worlds[w].folder + "/" + commonConfig.worlds[w].levels[l].file);
			changeUIStateSignal.Dispatch(UIState.GAME);
		}
	}
}
