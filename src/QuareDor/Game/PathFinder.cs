using System.Collections.Generic;
using UnityEngine;

namespace QuareDor.Game
{
	/// <summary>
	/// Keeps the walkable waypoints of the level. CreatePathGraph replaces the network with the given
	/// list; AddPath adds a point to the list in place.
	/// </summary>
	public class PathFinder : IPathFinder
	{
		private List<Vector3> waypointNetwork = new List<Vector3>();

		public void CreatePathGraph(List<Vector3> waypoints)
		{
			waypointNetwork = waypoints;
		}

		public void AddPath(Vector3 waypoint)
		{
			waypointNetwork.Add(waypoint);
		}

		public List<Vector3> GetWaypointNetwork()
		{
			return waypointNetwork;
		}
	}
}
