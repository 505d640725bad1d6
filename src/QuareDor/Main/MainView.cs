using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using QuareDor.Main;
using QuareDor.UI;
using strange.extensions.signal.impl;

namespace QuareDor.Main
{
	public class MainView : View 
	{
		public enum ScreenState
		{
			MENU,
			GAME,
			PAUSE_MENU
		}

		[Inject]
		public GlobalStartGameSignal globalStartGameSignal { get; set; }

		[Inject(QuareDorElement.GAME_CAMERA)]
		public Camera gameCamera { get; set; }

		[Inject]
		public ICommonConfig commonConfig { get; set; }

		public enum PushButton
		{
			START_GAME,
			RESTART_GAME,
			UNPAUSE_GAME,
			QUIT_TO_MENU,
		}

		/// <summary>
		/// Starts in GAME until SetState changes it.
		/// </summary>
		private ScreenState state = ScreenState.GAME;

		List< World > worlds = new List<World>();

		public bgm bgm;

		public Signal<PushButton, object> gameActionSignal = new Signal<PushButton, object>();

		public void Init()
		{
		}

		public void SetWorlds(List< World > worlds)
		{
			this.worlds = worlds;
		}

		public void SetState(ScreenState state)
		{
			this.state = state;
		}

		public void RenderWorldMenu(List< World > worlds, int id)
		{
			foreach (World world in worlds)
			{
				foreach (Level level in world.levels)
				{
					// Sends one START_GAME per level, every one carrying the same folder and id
					// path, for example "world1/3".
					gameActionSignal.Dispatch(PushButton.START_GAME, world.folder + "/" + id);
				}
			}
			GUILayout.EndScrollView();
		}

		private void Awake()
		{
			// The view and its injected bindings stay alive across scene loads.
			DontDestroyOnLoad(transform.gameObject);
		}
	}
}
