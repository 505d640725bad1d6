/*
 * Draws each stored waypoint in the scene view as gizmos: a blue wire sphere of radius 0.2 around
 * a solid red sphere of radius 0.1.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using System.Collections.Generic;

namespace QuareDor.Game
{
	public class WaypointNetworkView : View
	{
		private List<Vector3> waypointNetwork = null;

		private void OnDrawGizmos() {
			// Nothing is drawn until a list has been set.
			if(waypointNetwork != null) {
				foreach (Vector3 waypoint in waypointNetwork) {
					Gizmos.color = Color.blue;
					Gizmos.DrawWireSphere(waypoint, 0.2f);

					Gizmos.color = Color.red;
					Gizmos.DrawSphere(waypoint, 0.1f);
				}
			}
		}

		public void SetWaypointNetwork(List<Vector3> waypointNetwork)
		{
			this.waypointNetwork = waypointNetwork;
		}



	}
}
