using strange.extensions.signal.impl;

namespace QuareDor.Game
{
	/// <summary>
	/// No payload; handlers must read what they need from injected state.
	/// </summary>
	public class CreateWaypointNetworkSignal : Signal {}
}
