using System.Collections;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace QuareDor.Game
{
	/// <summary>
	/// A bomb, or an exploding block, that is armed after a delay with the values it was given.
	/// </summary>
	public class BombView : View
	{
		public bool armed;
		public int power;
		public bool explodeOnHit;
		public float fuseTime;
		public bool playSound;

		public void ArmBombWithDelay(float delay, int power, bool explodeOnHit, float fuseTime, bool playSound)
		{
			StartCoroutine(ArmBomb(delay, power, explodeOnHit, fuseTime, playSound));
		}

		private IEnumerator ArmBomb(float delay, int power, bool explodeOnHit, float fuseTime, bool playSound)
		{
			yield return new WaitForSeconds(delay);
			this.power = power;
			this.explodeOnHit = explodeOnHit;
			this.fuseTime = fuseTime;
			this.playSound = playSound;
			armed = true;
		}
	}
}
