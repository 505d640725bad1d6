/*
 * Draws an immediate-mode GUI overlay whose contents depend on a state set from outside through
 * SetState. In the pause menu its buttons dispatch PushButton actions on gameActionSignal with
 * null payloads, and the main menu shows only a Quit button. A RESUME state is not drawn: it is
 * turned straight into a GAME broadcast on the UI-state signal. A world list supplied by SetWorlds
 * feeds a level menu that starts games with folder/file paths.
 */
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using QuareDor.Api;
using strange.extensions.signal.impl;

namespace QuareDor.UI
{
	public class UIView : View
	{
		public enum ScreenState
		{
			MENU,
			GAME,
			PAUSE_MENU,
		}

		public enum PushButton 
		{
			START_GAME,		
			RESTART_GAME,			
			PAUSE_GAME,
			UNPAUSE_GAME,
			QUIT_TO_MENU,
			FB_SHARE,
			EVERYPLAY
		}

		private Texture2D likeButton;
		private Texture2D likeButtonPressed;


		[Inject]
		public IScreenUtil screenUtil { get; set; }

		[Inject]
		public GlobalUIStatusSignal changeUIStateSignal { get; set;}

		/// <summary>
		/// In this class the payload is a level path string for START_GAME and null for every other
		/// action.
		/// </summary>
		public Signal<PushButton, object> gameActionSignal = new Signal<PushButton,object>();
	
		private UIState state;

		private List<World> worlds = new List<World>();
		Vector2 scrollPosition;

		/// <summary>
		/// Unity can call OnGUI more than once per frame, once per GUI event. Under RESUME, the
		/// GAME dispatch can therefore repeat until a listener changes the state.
		/// </summary>
		private void OnGUI()
		{
			switch (state) {
			case UIState.MENU:
				if (GUI.Button(screenUtil.GetScreenRect(0.85f, 0f, 0.15f, 0.1f), "Quit")) {
					Application.Quit();
				}
				break;
			case UIState.GAME:
				break;
				
			case UIState.PAUSE_MENU:
				if (GUI.Button(screenUtil.GetScreenRect(0.85f, 0f, 0.15f, 0.1f), "Resume Game")) {
					gameActionSignal.Dispatch(PushButton.UNPAUSE_GAME, null);
				}
				
				// Pause buttons stack by adding their 0.1 height to the second coordinate, so they
				// stay adjacent.
				if (GUI.Button(screenUtil.GetScreenRect(0.85f, 0.1f, 0.15f, 0.1f), "Restart Game")) {
					gameActionSignal.Dispatch(PushButton.RESTART_GAME, null);
				}
				
				if (GUI.Button(screenUtil.GetScreenRect(0.85f, 0.2f, 0.15f, 0.1f), "Quit To Menu")) {
					gameActionSignal.Dispatch(PushButton.QUIT_TO_MENU, null);
				}
				break;
			
			case UIState.RESUME:
				changeUIStateSignal.Dispatch(UIState.GAME);
				break;
			}
		}

		public void SetState(UIState state) {
			this.state = state;
		}

		/// <summary>
		/// Keeps the caller's list object itself, so later changes to that list show up in the
		/// menu.
		/// </summary>
		public void SetWorlds(List<World> worlds) {
			this.worlds = worlds;
		}
		private void RenderWorldMenu(int id) {
			
			gameActionSignal.Dispatch(PushButton.START_GAME,"world01/level08");
			scrollPosition = GUILayout.BeginScrollView(scrollPosition);
			// Each level button sends folder + "/" + file; for example, folder "world01" with file
			// "level03" gives "world01/level03".
			foreach (World w in worlds) {
				GUILayout.Label(w.name);
				foreach (Level l in w.levels) {
					if (GUILayout.Button(l.name)) {
						gameActionSignal.Dispatch(PushButton.START_GAME,w.folder+"/"+l.file);
					}
				}
			}
			GUILayout.EndScrollView();
		}

		private void RenderWorld(string world) {
			gameActionSignal.Dispatch(PushButton.START_GAME, world);
		}



	}
}
