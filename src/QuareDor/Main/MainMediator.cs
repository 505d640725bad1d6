/*
 * Mediator that the main context attaches to each MainView. It receives the view and six global
 * signals by injection; its register and remove hooks are empty, so nothing here listens to the
 * view or dispatches those signals.
 */
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using QuareDor.UI;
using strange.extensions.signal.impl;
using SmartLocalization;
using QuareDor.Loading;

namespace QuareDor.Main
{
	public class MainMediator : Mediator
	{
		private UIState state;

		//world select scrollview position
		private Vector2 scrollPosition;
		
		/// <summary>
		/// Its first type argument is UIView.PushButton, not the MainView.PushButton used by the
		/// view's own signal of the same name.
		/// </summary>
		public Signal<UIView.PushButton, object> gameActionSignal = new Signal<UIView.PushButton, object>();
		
		List< World > worlds = new List<World>();
		
		[Inject]
		public MainView view { get; set; }
		
		[Inject]
		public GlobalStartGameSignal globalStartGameSignal { get; set; }
		
		[Inject]
		public GlobalRestartGameSignal globalRestartGameSignal { get; set; }
		
		[Inject]
		public GlobalPauseGameSignal globalPauseGameSignal { get; set; }
		
		[Inject]
		public GlobalUnpauseGameSignal globalUnpauseGameSignal { get; set; }
		
		[Inject]
		public GlobalQuitToMenuSignal globalQuitToMenuSignal { get; set; }
		
		[Inject]
		public GlobalUIStatusSignal changeUIStateSignal { get; set; }
		
		
		public override void OnRegister()
		{
		}

		public override void OnRemove()
		{
		}
		
		
	}
}
