using strange.extensions.signal.impl;

namespace QuareDor
{
	/// <summary>
	/// Parameterless; sets off the player's placed bombs.
	/// </summary>
	public class GlobalDetonateBombsSignal : Signal {}
}
