/*
 * Runs coroutines on a component added to the context view. Plain routines go straight to Unity,
 * while pausable ones go to a CoroutineScheduler that one Unity coroutine advances every frame
 * with GameTime's frame count and time.
 */
using QuareDor;
using strange.extensions.context.api;
using System.Collections;
using UnityEngine;

namespace QuareDor
{
	// The RoutineRunner is the implementation to IRoutineRunner.
	public class RoutineRunner : IRoutineRunner
	{
		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject contextView { get; set; }

		private RoutineRunnerBehaviour mb;
		private CoroutineScheduler scheduler;

		[PostConstruct]
		public void PostConstruct()
		{
			// The behaviour and scheduler exist only after PostConstruct, so every start and stop
			// call depends on injection having finished.
			mb = contextView.AddComponent<RoutineRunnerBehaviour>();
			scheduler = new CoroutineScheduler();
			mb.StartCoroutine(UpdateAllCoroutines());
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return mb.StartCoroutine(routine);
		}

		public CoroutineNode StartPausableCoroutine(IEnumerator routine)
		{
			return scheduler.StartCoroutine(routine);
		}

		public void StopAllPausableCoroutines()
		{
			scheduler.StopAllCoroutines();
		}

		public void RemovePausableCoroutine(CoroutineNode coroutine)
		{
			scheduler.RemoveCoroutine(coroutine);
		}

		/// <summary>
		/// This loop never ends, so the scheduler is advanced once per frame for as long as the
		/// context view's component lives.
		/// </summary>
		IEnumerator UpdateAllCoroutines()
		{
			while (true)
			{
				scheduler.UpdateAllCoroutines(GameTime.frameCount, GameTime.time);
				yield return null;
			}
		}
	}

	// The Behaviour class that does the actual work of the Runner.
	public class RoutineRunnerBehaviour : MonoBehaviour
	{
	}
}
