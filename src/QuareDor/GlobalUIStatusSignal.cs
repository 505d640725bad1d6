using strange.extensions.signal.impl;
using QuareDor.UI;

namespace QuareDor
{
	/// <summary>
	/// Tells every UI listener the state the interface changes to.
	/// </summary>
	public class GlobalUIStatusSignal : Signal<UIState> {}
}
