using strange.extensions.signal.impl;

namespace QuareDor
{
	/// <summary>
	/// Tears the level down and starts the level whose path is the payload.
	/// </summary>
	public class GlobalRestartGameSignal : Signal<string> {}
}
