/*
 * Shows a pooled explosion at the injected position unless an active explosion already sits there.
 * The pooled object is positioned, parented to the explosions holder and activated, and then a
 * coroutine from the helper is started to stop it after the configured bomb explosion duration.
 */
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.pool.api;
using QuareDor;

namespace QuareDor.Game
{
	public class CreateExplosionCommand : Command
	{
		[Inject]
		public Vector3 position{ get; set; }
		
		[Inject]
		public bool playSound{get; set;}
		
		[Inject(GameElement.EXPLOSIONS_HOLDER)]
		public GameObject explosionsHolder { get; set; }
		
		[Inject(GameElement.BOMB_EXPLOSION_OBJECT_POOL)]
		public IPool<GameObject> bombExplosionObjectPool { get; set; }
		
		[Inject]
		public IRoutineRunner routineRunner { get; set;}
		
		[Inject]
		public ICoroutineHelper coroutineHelper { get; set;}
		
		[Inject]
		public IPlayerModel playerModel { get; set;}
		
		[Inject]
		public ICommonConfig commonConfig { get; set;}
		
		bool detonatorCreated;
		
		public override void Execute()
		{	
			if(!IsAlreadyExploding(position))
			{
				// The pooled instance is reset to the given position and identity rotation because
				// it may keep the transform from an earlier use.
				GameObject bombExplosion = bombExplosionObjectPool.GetInstance();
				bombExplosion.transform.position = position;
				bombExplosion.transform.rotation = Quaternion.identity;
				bombExplosion.transform.parent = explosionsHolder.transform;
				bombExplosion.SetActive(true);
				detonatorCreated = true;
				routineRunner.StartCoroutine(coroutineHelper.StopExplosion(bombExplosion, commonConfig.bombExplosionDuration));
			}
			detonatorCreated = false;
		}
		
		/// <summary>
		/// Only active children count, so inactive pooled explosions left under the holder do not
		/// block a new one. Unity's Vector3 == treats positions within a tiny tolerance as equal.
		/// </summary>
		bool IsAlreadyExploding(Vector3 position)
		{
			foreach(Transform explosion in explosionsHolder.transform)
			{
				if(explosion.gameObject.activeInHierarchy && explosion.position == position)
				{
					return true;
				}
			}
			return false;
		}
	}
}
