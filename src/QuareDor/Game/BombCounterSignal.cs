using strange.extensions.signal.impl;

namespace QuareDor.Game
{
	/// <summary>
	/// Parameterless; listeners must read the bomb count from their own state.
	/// </summary>
	public class BombCounterSignal : Signal {}
}
