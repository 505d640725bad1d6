/*
 * Connects the menu view to the game's global signals. On registration it hands the configured
 * worlds to the view and listens for view button actions, UI-state changes and game-status counts.
 * Each start, unpause, restart or quit action dispatches its global game signal, then broadcasts
 * the UI state the screen should show next. Incoming UI-state changes go straight to the view, so
 * the view draws whatever state that signal last carried.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using QuareDor;
using QuareDor.Api;
using System.Collections;

namespace QuareDor.UI
{
	public class UIMediator : Mediator
	{
		[Inject]
		public GlobalStartGameSignal globalStartGameSignal {get;set;}
		
		[Inject]
		public GlobalUnpauseGameSignal globalUnpauseGameSignal {get;set;}

		[Inject]
		public GlobalRestartGameSignal globalRestartGameSignal {get;set;}
		
		[Inject]
		public GlobalQuitToMenuSignal globalQuitToMenuSignal {get;set;}

		[Inject]
		public GlobalUIStatusSignal changeUIStateSignal { get; set;}
		
		[Inject]
		public UIView view { get; set;}

		[Inject]
		public ICommonConfig commonConfig { get; set; }

		[Inject]
		public IGameModel gameModel { get; set; }

		[Inject]
		public GameStatusSignal gameStatusSignal {get;set;}


		private bool everyplayRecording =false;

		/// <summary>
		/// Worlds are set before the listeners are attached, so the view already has its data by
		/// the time it can raise actions.
		/// </summary>
		public override void OnRegister()
		{
			view.SetWorlds(commonConfig.worlds);
			view.gameActionSignal.AddListener(OnGameAction);
			changeUIStateSignal.AddListener(OnChangeUIState);
			gameStatusSignal.AddListener(OnItemCount);
		}
		
		public void OnItemCount(gameItem gi, int count){
			switch(gi){
				case gameItem.Power:{
					break;
				}	
				case gameItem.Flame:{
					break;
				}	
				case gameItem.Bomb:{
					break;
				}	
				case gameItem.Speed:{
					break;
				}	
				case gameItem.Gold:{
					break;
				}	
				case gameItem.Diamond:{
					break;
				}	
			}
		}
		
		/// <summary>
		/// Detaches the same three listeners OnRegister attached. Otherwise the global signals
		/// would keep calling into a removed mediator.
		/// </summary>
		public override void OnRemove()
		{
			view.gameActionSignal.RemoveListener(OnGameAction);
			changeUIStateSignal.RemoveListener(OnChangeUIState);
			gameStatusSignal.RemoveListener(OnItemCount);
		}

		/// <summary>
		/// Only START_GAME reads obj, as a level path. The `as` cast gives null for anything that
		/// is not a string, and that null is passed on unchanged.
		/// </summary>
		private void OnGameAction(UIView.PushButton button, object obj)
		{
			switch (button) {
			case UIView.PushButton.START_GAME:
				string worldText = obj as string;
				globalStartGameSignal.Dispatch(worldText);
				changeUIStateSignal.Dispatch(UIState.GAME);
				break;
			
			case UIView.PushButton.UNPAUSE_GAME:
				globalUnpauseGameSignal.Dispatch();
				changeUIStateSignal.Dispatch(UIState.GAME);
				break;
				
			case UIView.PushButton.RESTART_GAME:
				// A restart reloads gameModel.loadedLevelPath and ignores the action's payload.
				globalRestartGameSignal.Dispatch(gameModel.loadedLevelPath);
				changeUIStateSignal.Dispatch(UIState.GAME);
				break;
				
			case UIView.PushButton.QUIT_TO_MENU:
				globalQuitToMenuSignal.Dispatch();
				changeUIStateSignal.Dispatch(UIState.MENU);
				break;			
			
			case UIView.PushButton.FB_SHARE:
    			break;

			case UIView.PushButton.EVERYPLAY:

				break;
			}	
		}

		


		
		/// <summary>
		/// The view stores the state, and its OnGUI reads it on every GUI pass.
		/// </summary>
		private void OnChangeUIState(UIState state)
		{
			view.SetState(state);
		}

		private IEnumerator TakeScreenshot() {
				yield return new WaitForEndOfFrame();
				int width = Screen.width;
				int height = Screen.height;
				Texture2D tex = new Texture2D(width,height,TextureFormat.RGB24,false);
				tex.ReadPixels(new Rect(0,0,width,height),0,0);
				tex.Apply();
				byte[] screenshot = tex.EncodeToPNG();	
			}

	}
}
