/*
 * Sets up the main strange context: dispatching StartSignal runs MainStartCommand, five views get
 * mediators, and models, services and global signals are bound as shared singletons visible to
 * other contexts. After binding, the camera found under the context view is bound by name, so
 * injection points tagged QuareDorElement.GAME_CAMERA receive it.
 */
using System;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.command.api;
using QuareDor.Menu;
using QuareDor.UI;

namespace QuareDor.Main {
	public class MainContext : SignalContext {
		public MainContext(MonoBehaviour view) : base(view){
		}
		public MainContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags) {
		}

		protected override void mapBindings () {
			base.mapBindings ();
			// COMMANDS
			commandBinder.Bind<StartSignal>()
				.To<MainStartCommand>();

			// MEDIATION
			mediationBinder.Bind<MainView>()
				.To<MainMediator>();

			mediationBinder.Bind<LevelSelectorGUI>()
				.To<GameMenuInterfaceMediator>();

			mediationBinder.Bind<UIView>()
				.To<UIMediator>();

			mediationBinder.Bind<UiPopUpView>()
				.To<UiPopUpMediator>();

			mediationBinder.Bind<TouchControlsView>()
				.To<TouchControlsMediator>();

			// INJECTIONS
			injectionBinder.Bind<IGameModel>()
				.To<GameModel>()
				.CrossContext()
				.ToSingleton();

			// CrossContext makes each of these bindings reachable from other contexts, and
			// ToSingleton hands every injection the same instance, so each model holds one state
			// across contexts.
			injectionBinder.Bind<IPlayerModel>()
				.To<PlayerModel>()
			    .CrossContext()
				.ToSingleton();

			injectionBinder.Bind<IRoutineRunner>()
				.To<RoutineRunner>()
				.CrossContext()
				.ToSingleton();

			injectionBinder.Bind<ILevelData>()
				.To<LevelData>()
				.CrossContext()
				.ToSingleton();

			injectionBinder.Bind<ICollectablesModel>()
				.To<CollectablesModel>()
				.CrossContext()
				.ToSingleton();

			injectionBinder.Bind<ICommonConfig>()
				.To<CommonConfig>()
				.CrossContext()
				.ToSingleton();

			injectionBinder.Bind<IScreenUtil>()
				.To<ScreenUtil>()
				.CrossContext()
				.ToSingleton();

			// GLOBAL SIGNALS
			injectionBinder.Bind<GameInputSignal>()
				.CrossContext()
				.ToSingleton();
			
			// Signals are bound with no To, so the signal type itself is the one shared instance;
			// a dispatch in one context reaches listeners added in another.
			injectionBinder.Bind<GlobalStartGameSignal>()
				.CrossContext()
				.ToSingleton();
			
			injectionBinder.Bind<GlobalQuitToMenuSignal>()
				.CrossContext()
				.ToSingleton();
			
			injectionBinder.Bind<GlobalPauseGameSignal>()
				.CrossContext()
				.ToSingleton();
			
			injectionBinder.Bind<GlobalUnpauseGameSignal>()
				.CrossContext()
				.ToSingleton();
			
			injectionBinder.Bind<GlobalRestartGameSignal>()
				.CrossContext()
				.ToSingleton();
			
			injectionBinder.Bind<GlobalChangeCameraSignal>()
				.CrossContext()
				.ToSingleton();
			
			injectionBinder.Bind<GlobalPlaceBombSignal>()
				.CrossContext()
				.ToSingleton();

			injectionBinder.Bind<GlobalDetonateBombsSignal>()
				.CrossContext()
				.ToSingleton();
			
			injectionBinder.Bind<GlobalDestroyPlayerSignal>()
				.CrossContext()
				.ToSingleton();
			
			injectionBinder.Bind<GlobalSetShieldSignal>()
				.CrossContext()
				.ToSingleton();
			
			injectionBinder.Bind<GlobalUIStatusSignal>()
				.CrossContext()
				.ToSingleton();

			injectionBinder.Bind<GameStatusSignal>()
				.CrossContext()
				.ToSingleton();
		}

		protected override void postBindings()
		{
			// Only the first context keeps its audio listener; Unity warns when more than one
			// listener is active in a scene.
			if(Context.firstContext != this)
			{
				AudioListener listener = (contextView as GameObject).GetComponentInChildren<AudioListener>();
				listener.enabled = false;
			}

			// A context view without a child camera stops setup with an exception; the camera is
			// bound by name, so it reaches only injection points that ask for that name.
			Camera cam = (contextView as GameObject).GetComponentInChildren<Camera>();
			if (cam == null) {
				throw new Exception("GameContext couldn't find the game camera");
			}
			injectionBinder.Bind<Camera>().ToValue(cam).ToName(QuareDorElement.GAME_CAMERA);
		}
	}
}
