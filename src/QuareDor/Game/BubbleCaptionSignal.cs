using strange.extensions.signal.impl;

namespace QuareDor.Game
{
	/// <summary>
	/// Carries the caption text as a single string payload to listeners.
	/// </summary>
	public class BubbleCaptionSignal : Signal<string> {}
}
