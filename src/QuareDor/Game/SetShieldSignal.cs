using strange.extensions.signal.impl;

namespace QuareDor.Game
{
	/// <summary>
	/// Parameterless; it carries no on/off flag, unlike ActivateShieldSignal.
	/// </summary>
	public class SetShieldSignal : Signal {}
}
