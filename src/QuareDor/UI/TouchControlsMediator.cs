using strange.extensions.mediation.impl;

namespace QuareDor.UI
{
	/// <summary>
	/// Lays the touch controls out, keeps their UI state, and turns button presses into the global
	/// signals.
	/// </summary>
	public class TouchControlsMediator : Mediator
	{
		[Inject]
		public TouchControlsView view { get; set; }

		[Inject]
		public IScreenUtil screenUtil { get; set; }

		[Inject]
		public GlobalUIStatusSignal changeUIStateSignal { get; set; }

		[Inject]
		public GlobalPauseGameSignal globalPauseGameSignal { get; set; }

		[Inject]
		public GlobalPlaceBombSignal globalPlaceBombSignal { get; set; }

		[Inject]
		public GlobalDetonateBombsSignal globalDetonateBombsSignal { get; set; }

		[Inject]
		public GlobalSetShieldSignal globalSetShieldSignal { get; set; }

		[Inject]
		public GlobalChangeCameraSignal globalChangeCameraSignal { get; set; }

		public override void OnRegister()
		{
			view.Init(screenUtil);
			changeUIStateSignal.AddListener(OnChangeUIState);
			view.pauseButton.pressedSignal.AddListener(OnPause);
			view.plantBombButton.pressedSignal.AddListener(globalPlaceBombSignal.Dispatch);
			view.tntButton.pressedSignal.AddListener(globalPlaceBombSignal.Dispatch);
			view.detonateBombsButton.pressedSignal.AddListener(globalDetonateBombsSignal.Dispatch);
			view.shieldButton.pressedSignal.AddListener(globalSetShieldSignal.Dispatch);
			view.changeCameraButton.pressedSignal.AddListener(globalChangeCameraSignal.Dispatch);
		}

		/// <summary>
		/// The buttons' signals go with the view; only the global listener is removed.
		/// </summary>
		public override void OnRemove()
		{
			changeUIStateSignal.RemoveListener(OnChangeUIState);
		}

		/// <summary>
		/// The pause button pauses the game and opens the pause menu.
		/// </summary>
		private void OnPause()
		{
			globalPauseGameSignal.Dispatch();
			changeUIStateSignal.Dispatch(UIState.PAUSE_MENU);
		}

		private void OnChangeUIState(UIState state)
		{
			view.currentState = state;
		}
	}
}
