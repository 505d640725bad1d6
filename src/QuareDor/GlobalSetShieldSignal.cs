using strange.extensions.signal.impl;

namespace QuareDor
{
	/// <summary>
	/// Parameterless; puts up the player's shield.
	/// </summary>
	public class GlobalSetShieldSignal : Signal {}
}
