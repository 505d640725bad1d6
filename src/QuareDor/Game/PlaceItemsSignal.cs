using strange.extensions.signal.impl;

namespace QuareDor.Game
{
	/// <summary>
	/// Parameterless; listeners get no item list through this signal itself.
	/// </summary>
	public class PlaceItemsSignal : Signal {}
}
