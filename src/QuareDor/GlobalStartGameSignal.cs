using strange.extensions.signal.impl;

namespace QuareDor
{
	/// <summary>
	/// Starts the level whose path, folder/file under worlds/, is the payload.
	/// </summary>
	public class GlobalStartGameSignal : Signal<string> {}
}
