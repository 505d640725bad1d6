using strange.extensions.signal.impl;

namespace QuareDor
{
	/// <summary>
	/// Parameterless; destroys the player.
	/// </summary>
	public class GlobalDestroyPlayerSignal : Signal {}
}
