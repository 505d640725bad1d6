/*
 * Builds the path graph for the most recently constructed level. It collects every Floor position
 * that is not also the position of a destroyable or undestroyable cube, an objective item or a
 * bomb, and passes that list to the path finder.
 */
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using System.Linq;

namespace QuareDor.Game
{
	public class CreateWaypointNetworkCommand : Command
	{
		[Inject(GameElement.WAYPOINT_NETWORK_HOLDER)]
		public GameObject waypointNetworkHolder{ get; set; }
		
		[Inject(GameElement.LEVEL_HOLDER)]
		public GameObject levelHolder{ get; set; }
		
		[Inject(GameElement.ITEMS_HOLDER)]
		public GameObject itemsHolder{ get; set; }
		
		[Inject]
		public IPathFinder pathFinder { get; set;}
		
		public override void Execute()
		{
			// Reparented children are appended, so the last child of the level holder is the
			// latest LEVEL object built by level construction.
			CreateWaypointNetwork(levelHolder.transform.GetChild(levelHolder.transform.childCount-1));
		}
		
		void CreateWaypointNetwork(Transform level)
		{
			List<Transform> floorTransforms = level.FindChildrenByTag("Floor");
			List<Transform> invalidWaypoints = level.FindChildrenByTag("DestroyableCube");
			invalidWaypoints.AddRange(level.FindChildrenByTag("UnDestroyableCube"));
			// Objective items are read from the items holder rather than the level, because they
			// are parented there.
			invalidWaypoints.AddRange(itemsHolder.transform.FindChildrenByTag("ObjectiveItem"));
			invalidWaypoints.AddRange(level.FindChildrenByTag("Bomb"));
			List<Vector3> waypoints = new List<Vector3>();
			foreach(Transform obj in floorTransforms)
			{
				// A floor tile is kept only when no blocking transform shares its position. For
				// example, a floor at (2,0,3) with a cube at (2,0,3) is dropped, while a floor at
				// (2,0,4) is kept.
				if(invalidWaypoints.Where(d => d.position == obj.position).FirstOrDefault() == null)
				{
					waypoints.Add(obj.position);
				}
			}
			
			pathFinder.CreatePathGraph(waypoints);
		}
	}
}
