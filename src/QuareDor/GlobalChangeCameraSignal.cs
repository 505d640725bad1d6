using strange.extensions.signal.impl;

namespace QuareDor
{
	/// <summary>
	/// Parameterless; switches the game camera.
	/// </summary>
	public class GlobalChangeCameraSignal : Signal {}
}
