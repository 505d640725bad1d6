using strange.extensions.signal.impl;
using UnityEngine;

namespace QuareDor.Game
{
	/// <summary>
	/// DestroyLevelCommand dispatches null here, so listeners must accept null.
	/// </summary>
	public class CameraActivationSignal : Signal<GameObject> {}
}
