using strange.extensions.signal.impl;

namespace QuareDor.Game
{
	public class UnpauseGameSignal : Signal {}
}
