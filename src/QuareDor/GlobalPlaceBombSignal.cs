using strange.extensions.signal.impl;

namespace QuareDor
{
	/// <summary>
	/// Parameterless; the player places a bomb where it stands.
	/// </summary>
	public class GlobalPlaceBombSignal : Signal {}
}
