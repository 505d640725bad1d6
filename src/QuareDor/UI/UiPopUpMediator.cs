/*
 * Shows and hides pop-up windows in response to UI-state changes and turns pop-up button presses
 * into game signals. Pause and unpause dispatch global signals plus a new UI state, while quitting
 * resets time and loads a loading scene. Every state change first dims the game light. A listed
 * state then picks a pop-up type and logs the screen, and level completion or failure also records
 * scores and analytics. Unpausing dispatches RESUME, which has no case here, so it falls to the
 * default branch: the pop-up hides and the light returns to 0.7.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using QuareDor.Api;

namespace QuareDor.UI
{
	public class UiPopUpMediator : Mediator
	{
		private AudioSource audio;

		/// <summary>
		/// Fetched in OnRegister and fetched again on every state change.
		/// </summary>
		GoogleAnalyticsV3 googleAnalytics;

		[Inject]
		public UiPopUpView view { get; set; }

		[Inject]
		public GlobalUnpauseGameSignal globalUnpauseGameSignal { get; set; }

		[Inject]
		public GlobalPauseGameSignal globalPauseGameSignal { get; set; }

		[Inject]
		public GlobalRestartGameSignal globalRestartGameSignal { get; set; }
		
		[Inject]
		public GlobalQuitToMenuSignal globalQuitToMenuSignal { get; set; }
		
		[Inject]
		public GlobalUIStatusSignal changeUIStateSignal { get; set;}

		[Inject]
		public IScreenUtil screenUtil {get;set;}

		[Inject]
		public IGameModel gameModel { get; set; }

		[Inject]
		public ICommonConfig commonConfig { get; set; }

		public override void OnRegister()
		{
			// Needs an object tagged GAv3 in the scene. Without one, gAv3 is null and the next
			// line throws.
			GameObject gAv3 = GameObject.FindGameObjectWithTag("GAv3");
			googleAnalytics = gAv3.GetComponent<GoogleAnalyticsV3>();
			view.Init(screenUtil);
			view.gameActionSignal.AddListener(OnGameAction);
			changeUIStateSignal.AddListener(OnChangeUIState);
		}
		
		public override void OnRemove()
		{
			view.gameActionSignal.RemoveListener(OnGameAction);
			changeUIStateSignal.RemoveListener(OnChangeUIState);

		}
		
	        /// <summary>
	        /// Any button without a case is ignored by the default branch.
	        /// </summary>
	        private void OnGameAction(UiPopUpView.PushButton button, object obj)
		{
			switch (button) {
			case UiPopUpView.PushButton.UNPAUSE_GAME:
				globalUnpauseGameSignal.Dispatch();
				// Sends RESUME rather than GAME, and hides the pop-up at once without waiting for
				// that state to come back.
				changeUIStateSignal.Dispatch(UIState.RESUME);
				view.SetType(PopUpType.NONE);

				break;
			
			case UiPopUpView.PushButton.PAUSE_GAME:
				globalPauseGameSignal.Dispatch();
				changeUIStateSignal.Dispatch(UIState.PAUSE_MENU);

				break;
				
			case UiPopUpView.PushButton.QUIT_TO_MENU:
				// Time.timeScale is global and persists across scene loads, so it is restored to 1
				// first. The target scene is stored in static LoaderData, which outlives the load.
				Time.timeScale=1;
				LoaderData.scenesToLoad = LoaderData.Scenes.MENU;
				Application.LoadLevel("LoadingScene");
				break;			
			
			default :
				break;
			}
				
		}

		private void OnChangeUIState(UIState state)
				{
			// Every state dims the light first; only the default branch brightens it again.
			view.gameLight.intensity = 0.01f;
			GameObject gAv3 = GameObject.FindGameObjectWithTag("GAv3");
			googleAnalytics = gAv3.GetComponent<GoogleAnalyticsV3>();
				switch(state)
				{
					case UIState.PAUSE_MENU:
						view.SetType(PopUpType.PAUSE);
						googleAnalytics.LogScreen("Pause Window");
						break;

					case UIState.PAUSE_SHOP:
						view.SetType(PopUpType.PAUSE_SHOP);
					// Focus is set only for option numbers below 2; larger values leave focus
					// unchanged.
					if(view.shopOptionNum <2){
						view.focusButtonSignal.Dispatch(view.shopOptionNum);
					}
						break;

					case UIState.LEVEL_COMPLETED:
						UniRate.Instance.LogEvent(false);
						// The leaderboard key is world×10 + level. For parts "2" and "3" that is
						// 20 + 3 = 23, and keys stay distinct only while level numbers are below
						// 10. int.Parse throws if a part is not an integer.
						int worldNum = 10*int.Parse(WorldLevelExtractor.getWorldLevel(0,GameWorldLevel.currentWorldLevel));
						int levelNum = int.Parse(WorldLevelExtractor.getWorldLevel(1,GameWorldLevel.currentWorldLevel));
						Score.saveScoreForLevel(GameWorldLevel.currentWorldLevel);
						if(GameWorldLevel.currentWorldLevel == "0-0"){
							GamesServicesManager.Instance.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER");
						}
						GamesServicesManager.Instance.PostScore(Score.score, worldNum+levelNum);
						view.SetType(PopUpType.LEVEL_COMPLETED);
						googleAnalytics.LogScreen("Winning Window");
					// Gold is reported as count×100 in both analytics services; diamonds are
					// reported as raw counts.
					UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("LevelFinished", 
					                        	                       		new System.Collections.Generic.Dictionary<string, object>
					                                                       		{
					                        	               		{ "Win/Fail/Quit", "Win" },
					                                			{ "Level", GameWorldLevel.currentWorldLevel },
					                                			{ "Power", GameWorldLevel.power },
					                                			{ "Health", GameWorldLevel.hp },
					                                			{ "Gold", view.collectablesModel.goldCollectablesCount*100 },
					                                			{ "Diamonds", view.collectablesModel.diamondCollectablesCount}
					        	               
					                        	               		});
						googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Win", "Diamond", view.collectablesModel.diamondCollectablesCount);
						googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Win", "Gold", view.collectablesModel.goldCollectablesCount*100);
						googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Win", "power",  GameWorldLevel.power);
						googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Win", "health", GameWorldLevel.hp);
						googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Win", "enemieskilled", Score.enemyCounter);
						// The cast truncates elapsed seconds, so 73.9 is logged as 73.
						googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Win", "time (s)",(long)Time.timeSinceLevelLoad);
						break;

					case UIState.LEVEL_FAILED:
					UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("LevelFinished", 
					                                                       		new System.Collections.Generic.Dictionary<string, object>
					                                                       		{
					                        	               		{ "Win/Fail/Quit", "Fail" },
					                                			{ "Level", GameWorldLevel.currentWorldLevel },
					                                			{ "Power", GameWorldLevel.power },
					                                			{ "Health", GameWorldLevel.hp },
					                                			{ "Gold", view.collectablesModel.goldCollectablesCount*100 },
					                                			{ "Diamonds", view.collectablesModel.diamondCollectablesCount}
					        	               
					                        	               		});
						googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Fail", "Diamond", view.collectablesModel.diamondCollectablesCount);
						googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Fail", "Gold", view.collectablesModel.goldCollectablesCount*100);
						googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Fail", "power",  GameWorldLevel.power);
						googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Fail", "health", GameWorldLevel.hp);
						googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Fail", "enemieskilled", Score.enemyCounter);
						googleAnalytics.LogEvent(GameWorldLevel.currentWorldLevel, "Fail", "time (s)",(long)Time.timeSinceLevelLoad);
						// The failure time is recorded on the view before its pop-up is shown.
						view.startTime = Time.time;
						view.SetType(PopUpType.LEVEL_FAILED);
						googleAnalytics.LogScreen("Failed");
						break;

					case UIState.ERROR:
						view.SetType(PopUpType.ERROR);
						googleAnalytics.LogScreen("Error Window");
						break;

					case UIState.SUCCESS:
						view.SetType(PopUpType.SUCCESS);
						googleAnalytics.LogScreen("Success Window");
						break;

				// Both tutorial states pause the game first. Only TUTORIAL loads images for the
				// current level; TUTORIAL_COLLECTABLE shows whatever images the view already
				// holds.
				case UIState.TUTORIAL:				
					globalPauseGameSignal.Dispatch();
					view.LoadTutorialImages(GameWorldLevel.currentWorldLevel);
					view.SetType(PopUpType.TUTORIAL);
					googleAnalytics.LogScreen("Tutorial Window");
					break;
				case UIState.TUTORIAL_COLLECTABLE:
					globalPauseGameSignal.Dispatch();
					view.SetType(PopUpType.TUTORIAL);
					googleAnalytics.LogScreen("Tutorial Window");
					break;

				case UIState.EVERYPLAY:
					view.SetType(PopUpType.EVERYPLAY);
					googleAnalytics.LogScreen("Everyplay");
					break;

				case UIState.HELP:
					globalPauseGameSignal.Dispatch();
					view.SetType(PopUpType.HELP);
					googleAnalytics.LogScreen("Controller Help Window");
					break;
					// Catches every state without a case, such as GAME, RESUME or MENU.
					default:
						view.SetType(PopUpType.NONE);
						view.gameLight.intensity = 0.7f;
						break;
				}
				
				
		}
	}
}
