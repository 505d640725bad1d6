/*
 * Builds the game scene's bindings: one holder object for each kind of game object, parented under
 * the context view, bomb and explosion pools that instantiate prefabs from Resources, singleton
 * services with the input source chosen by whether a pad is connected, and the signal-to-command
 * chains. base.mapBindings runs first, so ICommonConfig must be resolvable by then for the pool
 * paths to be built.
 */
using UnityEngine;
using strange.extensions.pool.api;
using strange.extensions.pool.impl;
using QuareDor.Main;

namespace QuareDor.Game
{
	public class GameContext : SignalContext
	{
		public GameContext(MonoBehaviour view) : base(view)
		{
		}

		protected override void mapBindings()
		{
			base.mapBindings();
			// HOLDERS: an empty object under the context view for each kind of game object
			GameElement[] holders = { GameElement.LEVEL_HOLDER, GameElement.PLAYER_HOLDER, GameElement.NPC_HOLDER, GameElement.WAYPOINT_NETWORK_HOLDER,
				GameElement.BOMBS_HOLDER, GameElement.EXPLOSIONS_HOLDER, GameElement.ITEMS_HOLDER };
			foreach (GameElement holder in holders)
			{
				GameObject holderObject = new GameObject(holder.ToString());
				// Each holder is named after its enum value, for example LEVEL_HOLDER, and sits
				// under the context view's GameObject.
				holderObject.transform.parent = (contextView as GameObject).transform;
				// Commands and views reach a holder by injecting a GameObject named with its
				// GameElement value.
				injectionBinder.Bind<GameObject>().ToValue(holderObject).ToName(holder);
			}

			// POOLS
			string prefabsLocation = injectionBinder.GetInstance<ICommonConfig>().prefabsLocation;
			// With CommonConfig the path is prefabs/bomb; explosions use prefabs/explosion in the
			// same folder.
			injectionBinder.Bind<IPool<GameObject>>().ToValue(CreatePool(prefabsLocation + "bomb")).ToName(GameElement.BOMB_OBJECT);
			injectionBinder.Bind<IPool<GameObject>>().ToValue(CreatePool(prefabsLocation + "explosion")).ToName(GameElement.BOMB_EXPLOSION_OBJECT_POOL);

			// INJECTIONS
			injectionBinder.Bind<IPathFinder>().To<PathFinder>().ToSingleton();
			injectionBinder.Bind<ICoroutineHelper>().To<CoroutineHelper>().ToSingleton();
			injectionBinder.Bind<ICustomInput>().To<CustomInput>().ToSingleton();
			// A connected pad drives the player; without one, the on-screen joystick does.
			if (Input.GetJoystickNames().Length > 0)
			{
				injectionBinder.Bind<IInput>().To<ControllerInput>().ToSingleton();
			}
			else
			{
				injectionBinder.Bind<IInput>().To<JoystickInput>().ToSingleton();
			}
			injectionBinder.Bind<CameraActivationSignal>().ToSingleton();

			// MEDIATION
			mediationBinder.Bind<WaypointNetworkView>().To<WaypointNetworkMediator>();

			// COMMANDS: a game starts and restarts unpaused, whatever pause the last one was left in
			commandBinder.Bind<StartSignal>().To<GameUnpausedCommand>().To<GameStartCommand>();
			commandBinder.Bind<GlobalStartGameSignal>().To<LoadLevelCommand>();
			// A restart unpauses first, then tears down the current level, then loads the path the
			// signal carries, which is injected into LoadLevelCommand as its path.
			commandBinder.Bind<GlobalRestartGameSignal>().To<GameUnpausedCommand>().To<DestroyLevelCommand>().To<LoadLevelCommand>();
			// Quitting only tears the level down; nothing in this chain changes the pause state.
			commandBinder.Bind<GlobalQuitToMenuSignal>().To<DestroyLevelCommand>();
			commandBinder.Bind<GlobalPauseGameSignal>().To<GamePausedCommand>();
			commandBinder.Bind<GlobalUnpauseGameSignal>().To<GameUnpausedCommand>();
			commandBinder.Bind<ConstructLevelSignal>().To<ConstructLevelCommand>();
			commandBinder.Bind<CreateWaypointNetworkSignal>().To<CreateWaypointNetworkCommand>();
			commandBinder.Bind<CreateCharactersSignal>().To<CreateCharactersCommand>();
			commandBinder.Bind<CreateCharacterSignal>().To<CreateCharacterCommand>();
			commandBinder.Bind<CreateExplosionSignal>().To<CreateExplosionCommand>();
			commandBinder.Bind<CreateWaypointAtPositionSignal>().To<CreateWaypointAtPositionCommand>();
		}

		private IPool<GameObject> CreatePool(string prefabPath)
		{
			// Each call loads the prefab by its path and instantiates a fresh copy, cast to
			// GameObject.
			return new Pool<GameObject>(() => Object.Instantiate(Resources.Load(prefabPath)) as GameObject);
		}
	}
}
