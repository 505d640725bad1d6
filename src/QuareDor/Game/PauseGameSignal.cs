using strange.extensions.signal.impl;

namespace QuareDor.Game
{
	/// <summary>
	/// Parameterless; UnpauseGameSignal is its counterpart for resuming play.
	/// </summary>
	public class PauseGameSignal : Signal {}
}
