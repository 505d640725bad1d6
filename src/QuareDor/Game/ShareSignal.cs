using strange.extensions.signal.impl;

namespace QuareDor.Game
{
	/// <summary>
	/// Parameterless; listeners must gather any content to share themselves.
	/// </summary>
	public class ShareSignal : Signal {}
}
