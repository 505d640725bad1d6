using System.Collections;
using UnityEngine;

namespace QuareDor.Game
{
	public class CoroutineHelper : ICoroutineHelper
	{
		/// <summary>
		/// Ends the explosion after the duration, in scaled time, so it waits while the game is paused.
		/// </summary>
		public IEnumerator StopExplosion(GameObject explosion, float duration)
		{
			yield return new WaitForSeconds(duration);
			explosion.SetActive(false);
		}
	}
}
