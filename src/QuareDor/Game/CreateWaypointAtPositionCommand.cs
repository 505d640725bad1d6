/*
 * Starts a pausable coroutine that yields the bomb explosion duration to the scheduler and then
 * adds the injected position to the path finder.
 */
using System.Collections;
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.command.impl;

namespace QuareDor.Game
{
	public class CreateWaypointAtPositionCommand : Command
	{
		[Inject]
		public Vector3 position { get; set; }
		
		[Inject]
		public IPathFinder pathFinder { get; set; }
		
		[Inject]
		public ICommonConfig commonConfig { get; set; }
		
		[Inject]
		public IRoutineRunner routineRunner { get; set; }
		
		public override void Execute()
		{
			// The pausable scheduler runs the coroutine rather than a plain Unity coroutine, so
			// the step that adds the path depends on that scheduler advancing it.
			routineRunner.StartPausableCoroutine(addPathWithDelay(commonConfig.bombExplosionDuration));
		}

		IEnumerator addPathWithDelay(float duration)
		{
			yield return(duration);
			pathFinder.AddPath(position);
		}
	}
}
