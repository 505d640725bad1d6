/*
 * Runs when StartSignal fires: marks the first-loading path and switches to the loading scene,
 * which then loads the level selector and menu.
 */
using strange.extensions.command.impl;
using UnityEngine;
using SmartLocalization;

namespace QuareDor.Main
{
	public class MainStartCommand: Command 
	{
		[Inject (QuareDorElement.GAME_CAMERA)]
		public Camera gameCamera { get; set; }

		[Inject]
		public GlobalUIStatusSignal changeUIStateSignal { get; set; }

		public override void Execute ()
		{
			// Load preloading scene with main menu.
			LoaderData.scenesToLoad = LoaderData.Scenes.FIRST_LOADING;
			Application.LoadLevel("LoadingScene");
		}

	}

}
