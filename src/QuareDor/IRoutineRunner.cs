/*
 * Starts coroutines, plus pausable ones returned as CoroutineNode handles, removable one at a time
 * or all together.
 */
using System.Collections;
using UnityEngine;

namespace QuareDor
{
	public interface IRoutineRunner
	{
		Coroutine StartCoroutine(IEnumerator routine);
		CoroutineNode StartPausableCoroutine(IEnumerator routine);
		void StopAllPausableCoroutines();
		void RemovePausableCoroutine(CoroutineNode coroutine);
	}
}
