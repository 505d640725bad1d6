using strange.extensions.signal.impl;

namespace QuareDor.Game
{
	/// <summary>
	/// Parameterless; listeners must find the bombs they act on themselves.
	/// </summary>
	public class DetonateBombsSignal : Signal {}
}
