using strange.extensions.signal.impl;
using QuareDor.Game;
using UnityEngine;

namespace QuareDor.Game
{
	/// <summary>
	/// Carries the position where a walkable waypoint is later added.
	/// </summary>
	public class CreateWaypointAtPositionSignal : Signal<Vector3> {}
}
