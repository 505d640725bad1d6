using strange.extensions.signal.impl;

namespace QuareDor
{
	/// <summary>
	/// Carries the GameInputEvent flags of the on-screen joystick as an int.
	/// </summary>
	public class GameInputSignal : Signal<int> {}
}
