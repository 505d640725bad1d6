using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using QuareDor.Api;

namespace QuareDor.UI
{
	/// <summary>
	/// The in-game popup window of the current PopUpType, with buttons reported through
	/// gameActionSignal. gameLight is the scene's light that the mediator dims behind a popup.
	/// </summary>
	public class UiPopUpView : View
	{
		public enum PushButton
		{
			UNPAUSE_GAME,
			PAUSE_GAME,
			QUIT_TO_MENU
		}

		public Light gameLight;

		/// <summary>
		/// The shop option to give focus to; focusButtonSignal carries it to the popup.
		/// </summary>
		public int shopOptionNum;

		public float startTime;

		public Signal<PushButton, object> gameActionSignal = new Signal<PushButton, object>();

		public Signal<int> focusButtonSignal = new Signal<int>();

		[Inject]
		public ICollectablesModel collectablesModel { get; set; }

		private IScreenUtil screenUtil;
		private PopUpType type = PopUpType.NONE;
		private int focusedOption;
		private Texture2D tutorialImage;

		public void Init(IScreenUtil screenUtil)
		{
			this.screenUtil = screenUtil;
			focusButtonSignal.AddListener(FocusButton);
		}

		public void SetType(PopUpType type)
		{
			this.type = type;
		}

		/// <summary>
		/// The tutorial picture of the level, Menu/images/tutorial/world-level.
		/// </summary>
		public void LoadTutorialImages(string worldLevel)
		{
			tutorialImage = (Texture2D)Resources.Load("Menu/images/tutorial/" + worldLevel);
		}

		private void FocusButton(int option)
		{
			focusedOption = option;
		}

		private void OnGUI()
		{
			switch (type)
			{
			case PopUpType.PAUSE:
				Message("Pause");
				Button(0.4f, "Resume", PushButton.UNPAUSE_GAME);
				Button(0.5f, "Quit To Menu", PushButton.QUIT_TO_MENU);
				break;
			case PopUpType.PAUSE_SHOP:
				GUI.SetNextControlName("ShopOption0");
				Button(0.4f, "Resume", PushButton.UNPAUSE_GAME);
				GUI.SetNextControlName("ShopOption1");
				Button(0.5f, "Pause Menu", PushButton.PAUSE_GAME);
				GUI.FocusControl("ShopOption" + focusedOption);
				break;
			case PopUpType.LEVEL_COMPLETED:
				Message("Level completed! Score: " + Score.score);
				Button(0.5f, "Quit To Menu", PushButton.QUIT_TO_MENU);
				break;
			case PopUpType.LEVEL_FAILED:
				Message("Level failed");
				Button(0.5f, "Quit To Menu", PushButton.QUIT_TO_MENU);
				break;
			case PopUpType.ERROR:
				Message("Something went wrong");
				Button(0.5f, "OK", PushButton.UNPAUSE_GAME);
				break;
			case PopUpType.SUCCESS:
				Message("Done");
				Button(0.5f, "OK", PushButton.UNPAUSE_GAME);
				break;
			case PopUpType.EVERYPLAY:
				Message("Everyplay");
				Button(0.5f, "OK", PushButton.UNPAUSE_GAME);
				break;
			// Tutorial and help windows show while the game is paused; OK resumes it.
			case PopUpType.TUTORIAL:
			case PopUpType.HELP:
				GUI.DrawTexture(screenUtil.GetScreenRect(0.2f, 0.1f, 0.6f, 0.6f), tutorialImage);
				Button(0.75f, "OK", PushButton.UNPAUSE_GAME);
				break;
			}
		}

		private void Message(string text)
		{
			GUI.Label(screenUtil.GetScreenRect(0.3f, 0.25f, 0.4f, 0.1f), text);
		}

		private void Button(float y, string text, PushButton button)
		{
			if (GUI.Button(screenUtil.GetScreenRect(0.4f, y, 0.2f, 0.1f), text))
			{
				gameActionSignal.Dispatch(button, null);
			}
		}
	}
}
