using strange.extensions.signal.impl;

namespace QuareDor
{
	/// <summary>
	/// Reports the new count of one kind of game item.
	/// </summary>
	public class GameStatusSignal : Signal<gameItem, int> {}
}
