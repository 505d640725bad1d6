using strange.extensions.signal.impl;

namespace QuareDor.Game
{
	/// <summary>
	/// Parameterless; listeners get no position and must find it themselves.
	/// </summary>
	public class PlaceBombSignal : Signal {}
}
