using strange.extensions.signal.impl;

namespace QuareDor
{
	/// <summary>
	/// Parameterless; the level is torn down on the way back to the menu.
	/// </summary>
	public class GlobalQuitToMenuSignal : Signal {}
}
