using strange.extensions.command.impl;
using QuareDor.Api;

namespace QuareDor.Game
{
	/// <summary>
	/// Reads the level at worlds/path into ILevelData, remembers the path for a restart, then builds
	/// the level, its waypoints and its characters.
	/// </summary>
	public class LoadLevelCommand : Command
	{
		[Inject]
		public string path { get; set; }

		[Inject]
		public ILevelData levelData { get; set; }

		[Inject]
		public IGameModel gameModel { get; set; }

		[Inject]
		public ConstructLevelSignal constructLevelSignal { get; set; }

		[Inject]
		public CreateWaypointNetworkSignal createWaypointNetworkSignal { get; set; }

		[Inject]
		public CreateCharactersSignal createCharactersSignal { get; set; }

		public override void Execute()
		{
			JSONLevelHelper.Load("worlds/" + path, levelData);
			gameModel.loadedLevelPath = path;
			constructLevelSignal.Dispatch();
			createWaypointNetworkSignal.Dispatch();
			createCharactersSignal.Dispatch();
		}
	}
}
