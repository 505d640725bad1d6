/*
 * Resumes objects under the context view and GameTime, and restores Unity's timeScale to 1.
 */
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.command.impl;

namespace QuareDor.Game
{
	public class GameUnpausedCommand : Command
	{
		[Inject(strange.extensions.context.api.ContextKeys.CONTEXT_VIEW)]
		public GameObject contextView { get; set; }
		
		public override void Execute()
		{
			contextView.transform.PauseObjectsInHierarchy(false);
			GameTime.Resume();
			Time.timeScale = 1;
		}
	}
}
