using strange.extensions.signal.impl;

namespace QuareDor.Game
{
	/// <summary>
	/// Parameterless; each dispatch stands for exactly one step down.
	/// </summary>
	public class DecrementBombSignal : Signal {}
}
