using strange.extensions.signal.impl;

namespace QuareDor
{
	/// <summary>
	/// Parameterless; resumes the paused level.
	/// </summary>
	public class GlobalUnpauseGameSignal : Signal {}
}
