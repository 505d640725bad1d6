/*
 * Each frame, asks the path finder for its waypoint list and hands it to the view only when the
 * returned list is a different object from the one handed over last.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using System.Collections.Generic;

namespace QuareDor.Game
{
	public class WaypointNetworkMediator : Mediator
	{
		[Inject]
		public WaypointNetworkView view { get; set; }

		[Inject]
		public IPathFinder pathFinder { get; set; }

		private List<Vector3> currentWaypointNetwork;
		
		public override void OnRegister()
		{
		
		}

		public override void OnRemove()
		{
			
		}

		private void Update() {
			List<Vector3> waypointNetwork = pathFinder.GetWaypointNetwork();
			if(currentWaypointNetwork != waypointNetwork) {
				currentWaypointNetwork = waypointNetwork;
				view.SetWaypointNetwork(currentWaypointNetwork);
			}
		}
	}
}
