/*
 * Main-scene view kept alive across scene loads. It holds a screen state and a world list, and can
 * draw an immediate-mode scroll list of level buttons whose clicks dispatch START_GAME on its
 * signal.
 */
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

		private ScreenState state = ScreenState.GAME;

		List< World > worlds = new List<World>();
		Vector2 scrollPosition;

		public bgm bgm;

		/// <summary>
		/// For START_GAME the object argument is the level path string built in RenderWorldMenu.
		/// </summary>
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

		/// <summary>
		/// Uses GUILayout, so it works only when called during an OnGUI pass; it draws the list
		/// passed in, not the one stored by SetWorlds.
		/// </summary>
		public void RenderWorldMenu(List< World > worlds, int id)
		{
			scrollPosition = GUILayout.BeginScrollView(scrollPosition);
			foreach (World world in worlds)
			{
				foreach (Level level in world.levels)
				{
					// A button per level; its click sends START_GAME with the level's folder and
					// file path, for example "world01/level02".
					if (GUILayout.Button(level.name))
					{
						gameActionSignal.Dispatch(PushButton.START_GAME, world.folder + "/" + level.file);
					}
				}
			}
			GUILayout.EndScrollView();
		}

		/// <summary>
		/// Keeps this object when LoadLevel swaps scenes, such as the loads made by the loading
		/// root.
		/// </summary>
		private void Awake()
		{
			DontDestroyOnLoad(transform.gameObject);
		}
	}
}
