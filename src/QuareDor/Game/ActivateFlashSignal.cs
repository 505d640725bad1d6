using strange.extensions.signal.impl;

namespace QuareDor.Game
{
	/// <summary>
	/// The bool payload selects between turning the flash on and off.
	/// </summary>
	public class ActivateFlashSignal : Signal<bool> {}
}
