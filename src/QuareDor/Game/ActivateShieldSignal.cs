using strange.extensions.signal.impl;

namespace QuareDor.Game
{
	/// <summary>
	/// The bool payload selects between turning the shield on and off.
	/// </summary>
	public class ActivateShieldSignal : Signal<bool> {}
}
