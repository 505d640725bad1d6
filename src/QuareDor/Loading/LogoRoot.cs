/*
 * After two seconds on the logo scene, marks the first-loading path in LoaderData and switches to
 * the loading scene, whose root reads that mark.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

namespace QuareDor.Loading
{
	public class LogoRoot : MonoBehaviour
	{
	    private void Start()
        {
			StartCoroutine( Wait(2) );
		}

		private IEnumerator Wait( int waitTime ) {
			yield return new WaitForSeconds(waitTime);
			LoaderData.scenesToLoad = LoaderData.Scenes.FIRST_LOADING;
			Application.LoadLevel("LoadingScene");

		}
		
		
	}
}
