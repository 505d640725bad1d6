/*
 * Stores the level's waypoint list: replaced whole, appended to, or read back.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuareDor.Game
{
	public interface IPathFinder
	{
		void CreatePathGraph(List<Vector3> waypoints);
		void AddPath(Vector3 waypoint);
		List<Vector3> GetWaypointNetwork();
	}
}
