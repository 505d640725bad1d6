namespace QuareDor
{
	public interface IGameModel
	{
		/// <summary>The folder/file path of the level last started, for a restart.</summary>
		string loadedLevelPath { get; set; }
	}
}
