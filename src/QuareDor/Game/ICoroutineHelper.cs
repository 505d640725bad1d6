/*
 * Lets commands get a routine that hides an explosion after a duration.
 */
using System.Collections;
using UnityEngine;

namespace QuareDor.Game
{
	public interface ICoroutineHelper
	{
		IEnumerator StopExplosion(GameObject explosion, float duration);
	}
}
