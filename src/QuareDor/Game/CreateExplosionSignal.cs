using strange.extensions.signal.impl;
using QuareDor.Game;
using UnityEngine;

namespace QuareDor.Game
{
	/// <summary>
	/// Payload order is position first, then whether to play sound.
	/// </summary>
	public class CreateExplosionSignal : Signal<Vector3, bool> {}
}
