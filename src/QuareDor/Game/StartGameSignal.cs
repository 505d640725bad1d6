using strange.extensions.signal.impl;

namespace QuareDor.Game
{
	/// <summary>
	/// Starts a game; every listener receives the same string payload.
	/// </summary>
	public class StartGameSignal : Signal<string> {}
}
