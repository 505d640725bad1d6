/*
 * Declares a signal type whose listeners receive one Vector3 value.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace QuareDor.Game
{
	public class CreatNpcSignal : Signal<Vector3> {}
}
