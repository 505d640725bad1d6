using strange.extensions.signal.impl;

namespace QuareDor.Game
{
	/// <summary>
	/// Parameterless signal; it carries only the event, no data.
	/// </summary>
	public class QuitToMenuSignal : Signal {}
}
