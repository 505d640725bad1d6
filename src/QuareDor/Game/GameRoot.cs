using strange.extensions.context.impl;

namespace QuareDor.Game
{
	/// <summary>
	/// The context view of the game scene.
	/// </summary>
	public class GameRoot : ContextView
	{
		private void Start()
		{
			context = new GameContext(this);
		}
	}
}
