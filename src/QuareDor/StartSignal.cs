using strange.extensions.signal.impl;

namespace QuareDor
{
	/// <summary>
	/// Dispatched once by SignalContext.Launch; each context binds its own start command to it.
	/// </summary>
	public class StartSignal : Signal {}
}
