using strange.extensions.signal.impl;

namespace QuareDor.Game
{
	/// <summary>
	/// Same string-payload shape as StartGameSignal, used for restarts.
	/// </summary>
	public class RestartGameSignal : Signal<string> {}
}
