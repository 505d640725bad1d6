/*
 * Pauses objects under the context view, pauses GameTime and sets Unity's timeScale to 0, which
 * stops scaled time.
 */
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.command.impl;

namespace QuareDor.Game
{
	public class GamePausedCommand : Command
	{
		[Inject(strange.extensions.context.api.ContextKeys.CONTEXT_VIEW)]
		public GameObject contextView { get; set; }
		
		public override void Execute()
		{
			contextView.transform.PauseObjectsInHierarchy(true);
			GameTime.Pause();
			Time.timeScale = 0;
		}
	}
}
