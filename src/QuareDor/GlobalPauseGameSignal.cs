using strange.extensions.signal.impl;

namespace QuareDor
{
	/// <summary>
	/// Parameterless; pauses the running level.
	/// </summary>
	public class GlobalPauseGameSignal : Signal {}
}
