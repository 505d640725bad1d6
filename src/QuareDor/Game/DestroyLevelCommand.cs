/*
 * Tears down the level by destroying the children of the level, waypoint, NPC, items and player
 * holders and by returning bombs and explosions through their own pools.
 */
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.pool.api;

namespace QuareDor.Game
{
	public class DestroyLevelCommand : Command
	{
		[Inject(GameElement.LEVEL_HOLDER)]
		public GameObject levelHolder{ get; set; }

		[Inject(GameElement.WAYPOINT_NETWORK_HOLDER)]
		public GameObject aiObjectsHolder { get; set; }		

		[Inject(GameElement.NPC_HOLDER)]
		public GameObject npcHolder { get; set; }	
		
		[Inject(GameElement.PLAYER_HOLDER)]
		public GameObject playerHolder{ get; set; }
		
		[Inject(GameElement.BOMBS_HOLDER)]
		public GameObject bombsHolder { get; set; }
		
		[Inject(GameElement.EXPLOSIONS_HOLDER)]
		public GameObject explosionsHolder { get; set; }
		
		[Inject(GameElement.ITEMS_HOLDER)]
		public GameObject itemsHolder { get; set; }
		
		[Inject(GameElement.BOMB_OBJECT)]
		public IPool<GameObject> bombObjectPool { get; set; }
		
		[Inject(GameElement.BOMB_EXPLOSION_OBJECT_POOL)]
		public IPool<GameObject> bombExplosionObjectPool { get; set; }
		
		[Inject]
		public CameraActivationSignal cameraActivationSignal { get; set; }
		
		public override void Execute()
		{
			levelHolder.transform.DestroyChildren();
			aiObjectsHolder.transform.DestroyChildren(true);
			npcHolder.transform.DestroyChildren();
			// Bombs and explosions go back through their pools instead of being destroyed
			// outright, so later GetInstance calls can reuse them.
			bombsHolder.transform.DestroyPooledChildren(bombObjectPool);
			explosionsHolder.transform.DestroyPooledChildren(bombExplosionObjectPool);
			itemsHolder.transform.DestroyChildren();
			// Listeners receive null before the player holder is cleared, so they drop their
			// reference to the player before its object is destroyed.
			cameraActivationSignal.Dispatch(null);
			playerHolder.transform.DestroyChildren();
		}
	}
}
