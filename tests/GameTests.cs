/*
 * Tests of the game scene. Each test starts Main through Stage, builds the game scene's objects by
 * hand and runs one frame so GameRoot's context builds the level, then keeps that context's
 * injection binder in game. The helpers read holders, waypoints and active explosions from that
 * binder, so GameScene must run before any of them. Tests act by dispatching signals, level ones
 * from game and global ones (pause, unpause, restart, quit, input) from Main, and by stepping Host
 * frames or time. They then assert on the scene graph, the models and the static counters.
 */
using System.Collections.Generic;
using System.Linq;
using QuareDor;
using QuareDor.Api;
using QuareDor.Game;
using QuareDor.Main;
using strange.extensions.injector.impl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Stage
{
	/// <summary>
	/// Binder of the most recently built game context; every GameScene call replaces it, so after a
	/// second scene the helpers read the new context.
	/// </summary>
	private InjectionBinder game;

	/// <summary>
	/// Main is started before the game scene is built; the tests later read the models the level
	/// build fills through Main.GetInstance.
	/// </summary>
	private void PlayLevel(string worldLevel)
	{
		StartMain();
		GameScene(worldLevel);
	}

	/// <summary>The game scene over the started game, after the menu picked the level: a camera, GameRoot and the waypoint view under it.</summary>
	private void GameScene(string worldLevel)
	{
		// The level id is set before the frame that starts GameRoot, so the context sees it when
		// it builds the level.
		GameWorldLevel.currentWorldLevel = worldLevel;
		GameObject camera = new GameObject("GameCamera");
		// Unity's Camera.main finds cameras by this tag.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		GameObject root = new GameObject("Game");
		root.AddComponent<GameRoot>();
		GameObject waypoints = new GameObject("Waypoints");
		// The waypoint view is parented under GameRoot before the frame, so it is already the
		// root's child when Awake and Start register views.
		waypoints.transform.parent = root.transform;
		waypoints.AddComponent<WaypointNetworkView>();
		// This frame runs Awake and Start of the new components; GameRoot's context is read only
		// after it.
		Host.Frame();
		game = root.GetComponent<GameRoot>().context.injectionBinder;
	}

	private Transform Holder(GameElement holder)
	{
		// Each holder is a GameObject bound under its GameElement key, so the cast relies on that
		// binding's type.
		return ((GameObject)game.GetInstance(typeof(GameObject), holder)).transform;
	}

	private List<Vector3> Waypoints()
	{
		return game.GetInstance<IPathFinder>().GetWaypointNetwork();
	}

	private IEnumerable<GameObject> ActiveExplosions()
	{
		// Pooled explosions stay as inactive children of the holder, so only activeSelf ones count
		// as in play.
		return Holder(GameElement.EXPLOSIONS_HOLDER).Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf);
	}

	[Fact]
	public void ALevelIsBuiltWithItsWaypointsPlayerAndEnemies()
	{
		// Level "0-0" loads from the path world01/level01, as the assert on loadedLevelPath below
		// shows.
		PlayLevel("0-0");

		Transform level = Holder(GameElement.LEVEL_HOLDER).GetChild(0);
		Assert.Equal("LEVEL", level.gameObject.name);
		Assert.Equal(13, level.childCount);
		Assert.Equal(9, level.FindChildrenByTag("Floor").Count);
		Assert.Single(level.FindChildrenByTag("UnDestroyableCube"));
		Assert.Equal(1, level.FindChildrenByTag("DestroyableCube").Single().GetComponent<DestroyableCubeView>().HP);
		BombView bomb = level.FindChildrenByTag("Bomb").Single().GetComponent<BombView>();
		Assert.Equal(new Vector3(0, 0, 2), bomb.transform.position);
		Assert.Equal("world01/level01", Main.GetInstance<IGameModel>().loadedLevelPath);
		Assert.Equal(3, Main.GetInstance<IPlayerModel>().HP);
		Assert.Equal(1, Score.collectibleMax);

		// The level starts with six waypoints, and (1,0,1) is not among them; the waypoint tests
		// add that spot by signal.
		Assert.Equal(6, Waypoints().Count);
		Assert.DoesNotContain(new Vector3(1, 0, 1), Waypoints());

		Transform player = Holder(GameElement.PLAYER_HOLDER).GetChild(0);
		Assert.Equal("Player", player.tag);
		Assert.NotNull(player.GetComponent<PlayerMovementView>());
		// At the default power the panda model is scaled 0.4; the power test sees 0.6 when the
		// player's power is 2.
		Assert.Equal(new Vector3(0.4f, 0.4f, 0.4f), player.Find("Panda").localScale);

		Transform enemy = Holder(GameElement.NPC_HOLDER).GetChild(0);
		Assert.Equal("NPC1", enemy.tag);
		Assert.Equal(new Vector3(2, 0, 2), enemy.position);
		Assert.Equal(5, enemy.GetComponent<AIMovementView>().HP);
		Assert.Equal(1, Score.enemyMax);

		// The bomb arms only after about a second of game time; the pause test shows that this
		// time stops while paused.
		Host.Run(1.1f);
		Assert.True(bomb.armed);
		Assert.Equal(5, bomb.power);
		HealthBar healthBar = enemy.GetComponentInChildren<HealthBar>();
		Assert.Equal(5, healthBar.HP);
		// Before any damage, the bar's first child is inactive.
		Assert.False(healthBar.transform.GetChild(0).gameObject.activeSelf);
		// One hit on 5 HP sets the slider to the damage fraction: 1 / 5 = 0.2.
		healthBar.AddDamage();
		Assert.Same(healthBar.transform.GetChild(0).GetComponent<Slider>(), healthBar.slider);
		Assert.Equal(0.2f, healthBar.slider.value);
		Host.DrawGizmos();
		Assert.Equal(12, Gizmos.spheres.Count);
		NoExceptions();
	}

	[Fact]
	public void EnemiesAreTaggedByPowerAndABossFightsAtPowerFour()
	{
		// Power is set before the level is built because the build reads it. At power 3, level
		// "0-1" gives two NPC3 enemies and one BOSS with power 4 and speed 1.5, and the player
		// gets power 2.
		GameWorldLevel.power = 3;
		PlayLevel("0-1");

		AIMovementView[] enemies = Holder(GameElement.NPC_HOLDER).Cast<Transform>().Select(t => t.GetComponent<AIMovementView>()).ToArray();
		AIMovementView boss = enemies.Single(e => e.tag == "BOSS");
		Assert.Equal(4, boss.Power);
		Assert.Equal(1.5f, boss.Speed);
		Assert.Equal(new[] { "NPC3", "NPC3" }, enemies.Where(e => e != boss).Select(e => e.tag));
		Assert.Equal(3, GameWorldLevel.enemyCounter);
		Assert.Equal(1, GameWorldLevel.pandaKidCounter);
		Assert.Equal(1, GameWorldLevel.torchCounter);
		Assert.Equal(2, Main.GetInstance<IPlayerModel>().Power);
		Assert.Equal(new Vector3(0.6f, 0.6f, 0.6f), Holder(GameElement.PLAYER_HOLDER).GetChild(0).Find("Panda").localScale);
	}

	[Fact]
	public void ALevelObjectThatIsNotInResourcesStopsTheBuildWithItsPath()
	{
		PlayLevel("0-0");
		// Changing the background after the build means the next ConstructLevelSignal rebuilds
		// from data naming a prefab that Resources lacks.
		Main.GetInstance<ILevelData>().backgroundObject = "castle";

		// BaseSignal.Send calls listeners and bound commands directly without catching, so the
		// command's ArgumentException reaches this Dispatch call.
		System.ArgumentException error = Assert.Throws<System.ArgumentException>(() => game.GetInstance<ConstructLevelSignal>().Dispatch());

		Assert.Contains("Path: prefabs/castle", error.Message);
	}

	[Fact]
	public void AnExplosionIsPlacedOncePerSpotAndEndsAfterItsDuration()
	{
		PlayLevel("0-0");
		CreateExplosionSignal explode = game.GetInstance<CreateExplosionSignal>();

		// A second dispatch at the same spot, even with the other flag, adds nothing: three
		// dispatches at two spots leave two active explosions.
		explode.Dispatch(new Vector3(1, 0, 0), true);
		explode.Dispatch(new Vector3(1, 0, 0), false);
		explode.Dispatch(new Vector3(2, 0, 1), true);
		Assert.Equal(2, ActiveExplosions().Count());

		// Running 0.9 and then 0.2 more places the explosion's end between 0.9 and 1.1 seconds.
		Host.Run(0.9f);
		Assert.Equal(2, ActiveExplosions().Count());
		Host.Run(0.2f);
		Assert.Empty(ActiveExplosions());
	}

	[Fact]
	public void AWaypointIsAddedAfterTheDurationOfGameTimeAndWaitsWhilePaused()
	{
		PlayLevel("0-0");
		// The new waypoint is added between 0.9 and 1.1 seconds after the signal, so the count is
		// still 6 at 0.9.
		game.GetInstance<CreateWaypointAtPositionSignal>().Dispatch(new Vector3(1, 0, 1));
		Host.Run(0.9f);
		Assert.Equal(6, Waypoints().Count);
		Host.Run(0.2f);
		Assert.Contains(new Vector3(1, 0, 1), Waypoints());

		game.GetInstance<CreateWaypointAtPositionSignal>().Dispatch(new Vector3(2, 0, 0));
		// While paused, two full seconds pass without the second waypoint appearing (count stays
		// 7). It appears within 1.1 seconds after unpausing, so the delay counts game time only.
		Main.GetInstance<GlobalPauseGameSignal>().Dispatch();
		Host.Run(2);
		Assert.Equal(7, Waypoints().Count);
		Main.GetInstance<GlobalUnpauseGameSignal>().Dispatch();
		Host.Run(1.1f);
		Assert.Contains(new Vector3(2, 0, 0), Waypoints());
	}

	[Fact]
	public void PauseStopsTheLevelsObjectsGameTimeAndTimeScaleAndResumeStartsThem()
	{
		PlayLevel("0-0");
		BombView bomb = Holder(GameElement.LEVEL_HOLDER).GetChild(0).FindChildrenByTag("Bomb").Single().GetComponent<BombView>();

		Main.GetInstance<GlobalPauseGameSignal>().Dispatch();
		// GameTime.time is taken at the pause; it must not move while paused and must grow by the
		// run time, to 3 decimals, after resuming.
		float pausedAt = GameTime.time;
		Host.Run(1.5f);

		// Pausing sets timeScale to 0 and disables the bomb. The bomb stays unarmed because game
		// time did not reach its arming point.
		Assert.Equal(0, Time.timeScale);
		Assert.False(bomb.enabled);
		Assert.False(bomb.armed);
		Assert.Equal(pausedAt, GameTime.time);

		Main.GetInstance<GlobalUnpauseGameSignal>().Dispatch();
		Host.Run(1.1f);

		Assert.Equal(1, Time.timeScale);
		Assert.True(bomb.enabled);
		Assert.True(bomb.armed);
		Assert.Equal(pausedAt + 1.1f, GameTime.time, 3);
	}

	[Fact]
	public void AGameAfterOneLeftPausedRunsItsGameTime()
	{
		PlayLevel("0-0");
		Main.GetInstance<GlobalPauseGameSignal>().Dispatch();
		// The old game is left paused through a scene load. The new GameScene below uses the same
		// Main, and its waypoint still appears on time, so game time runs again.
		Application.LoadLevel("LoadingScene");
		Host.Frame();

		GameScene("0-0");
		game.GetInstance<CreateWaypointAtPositionSignal>().Dispatch(new Vector3(1, 0, 1));
		Host.Run(1.1f);

		Assert.Contains(new Vector3(1, 0, 1), Waypoints());
	}

	[Fact]
	public void RestartFromPauseRebuildsTheLevelRunningWithPooledObjectsBackAndQuitTearsItDown()
	{
		PlayLevel("0-0");
		CreateExplosionSignal explode = game.GetInstance<CreateExplosionSignal>();
		explode.Dispatch(new Vector3(1, 0, 0), true);
		GameObject explosion = ActiveExplosions().Single();
		Transform oldLevel = Holder(GameElement.LEVEL_HOLDER).GetChild(0);

		Main.GetInstance<GlobalPauseGameSignal>().Dispatch();
		// Restart is given the loaded level's path and takes effect within one frame.
		Main.GetInstance<GlobalRestartGameSignal>().Dispatch(Main.GetInstance<IGameModel>().loadedLevelPath);
		Host.Frame();

		// UnityEngine.Object converts to false once destroyed, so this asserts that the old level
		// object is gone.
		Assert.False(oldLevel);
		Assert.Equal(1, Holder(GameElement.LEVEL_HOLDER).childCount);
		Assert.Equal(1, Holder(GameElement.PLAYER_HOLDER).childCount);
		Assert.Equal(1, Holder(GameElement.NPC_HOLDER).childCount);
		// Restart returns the explosion to its pool inactive. Pool.GetInstance pops returned
		// instances before creating new ones, so the next explosion is the same object.
		Assert.False(explosion.activeSelf);
		explode.Dispatch(new Vector3(2, 0, 2), true);
		Assert.Same(explosion, ActiveExplosions().Single());
		game.GetInstance<CreateWaypointAtPositionSignal>().Dispatch(new Vector3(1, 0, 1));
		Host.Run(1.1f);
		Assert.True(Holder(GameElement.LEVEL_HOLDER).GetChild(0).FindChildrenByTag("Bomb").Single().GetComponent<BombView>().armed);
		Assert.Contains(new Vector3(1, 0, 1), Waypoints());

		// Quitting to the menu empties every holder and deactivates all explosions within one
		// frame.
		Main.GetInstance<GlobalQuitToMenuSignal>().Dispatch();
		Host.Frame();

		Assert.Equal(0, Holder(GameElement.LEVEL_HOLDER).childCount);
		Assert.Equal(0, Holder(GameElement.PLAYER_HOLDER).childCount);
		Assert.Equal(0, Holder(GameElement.NPC_HOLDER).childCount);
		Assert.Empty(ActiveExplosions());
		NoExceptions();
	}

	[Fact]
	public void CustomInputMakesOneTouchOfTheMouseOnDesktops()
	{
		// The platform is set before the level builds, so the game picks its desktop input, which
		// turns mouse button 0 into touch 0.
		Application.platform = RuntimePlatform.WindowsPlayer;
		PlayLevel("0-0");
		ICustomInput input = game.GetInstance<ICustomInput>();

		Input.mousePosition = new Vector3(100, 200, 0);
		Input.SetMouseButton(0, true);
		Host.Frame();
		Assert.Equal(1, input.touchCount);
		Assert.Equal(TouchPhase.Began, input.GetTouch(0).phase);

		Input.mousePosition = new Vector3(100, 400, 0);
		Host.Frame();
		Assert.Equal(TouchPhase.Moved, input.GetTouch(0).phase);
		// A 200-pixel upward move reads as a relative distance of 0.25.
		Assert.Equal(0.25f, input.GetTouch(0).distanceRelative, 3);

		Input.SetMouseButton(0, false);
		Host.Frame();
		// In the frame after release, the touch is still listed with phase Ended and its last
		// position; one frame later it is gone.
		Assert.Equal(TouchPhase.Ended, input.GetTouch(0).phase);
		Assert.Equal(new Vector2(100, 400), input.GetTouch(0).endedPosition);
		Host.Frame();
		Assert.Equal(0, input.touchCount);

		// The platform changes after the build, and the input built for Windows still turns the
		// mouse into a touch.
		Application.platform = RuntimePlatform.LinuxPlayer;
		Input.SetMouseButton(0, true);
		Host.Frame();
		Assert.Equal(1, input.touchCount);
	}

	[Fact]
	public void CustomInputCopiesTheDevicesTouchesElsewhere()
	{
		// On Android the device touches are copied. Distance is 100 − 20 = 80 along y from the
		// began position, and touchTime takes the touch's deltaTime of 0.5.
		Application.platform = RuntimePlatform.Android;
		PlayLevel("0-0");
		ICustomInput input = game.GetInstance<ICustomInput>();

		Input.touches = new[] { new Touch { fingerId = 3, phase = TouchPhase.Began, position = new Vector2(10, 20) } };
		Host.Frame();
		Input.touches = new[] { new Touch { fingerId = 3, phase = TouchPhase.Moved, position = new Vector2(10, 100), deltaTime = 0.5f } };
		Host.Frame();

		Assert.Equal(1, input.touchCount);
		Assert.Equal(3, input.touch[0].fingerId);
		Assert.Equal(new Vector2(10, 20), input.touch[0].beganPosition);
		Assert.Equal(80, input.touch[0].distance);
		Assert.Equal(0.5f, input.touch[0].touchTime);
	}

	[Fact]
	public void WithAPadTheGameReadsItsStickAndDirectionsAsInputFlags()
	{
		// A known pad name present at build time makes IInput a ControllerInput.
		Input.joystickNames = new[] { "XBOX 360 For Windows" };
		PlayLevel("0-0");
		IInput input = game.GetInstance<IInput>();
		Assert.IsType<ControllerInput>(input);

		Input.SetAxis("1_X axis", 0.1f);
		// The Y axis at −0.9 reads as MOVE_UP, and the X value of 0.1 adds no direction, so the
		// flags equal MOVE_UP alone.
		Input.SetAxis("1_Y axis", -0.9f);
		Host.Frame();
		Assert.Equal((int)GameInputEvent.MOVE_UP, input.GetInput());

		Input.SetAxis("1_X axis", 0);
		Input.SetAxis("1_Y axis", 0);
		// The sixth axis at 1 reads as MOVE_RIGHT; returning it to 0 reads as NONE.
		Input.SetAxis("1_6th axis", 1);
		Host.Frame();
		Assert.True(InputHelper.CheckInput(input.GetInput(), GameInputEvent.MOVE_RIGHT));

		Input.SetAxis("1_6th axis", 0);
		Host.Frame();
		Assert.True(InputHelper.CheckInput(input.GetInput(), GameInputEvent.NONE));
	}

	[Fact]
	public void WithoutAPadTheGameReadsTheLastJoystickSignal()
	{
		// With no pad names, IInput is a JoystickInput, which reports the flags of the last
		// GameInputSignal it received.
		PlayLevel("0-0");
		IInput input = game.GetInstance<IInput>();
		Assert.IsType<JoystickInput>(input);

		// Two directions are combined into one flag value; both come back, and MOVE_UP does not.
		Main.GetInstance<GameInputSignal>().Dispatch(InputHelper.AddInput((int)GameInputEvent.MOVE_LEFT, GameInputEvent.MOVE_DOWN));
		Host.Frame();

		Assert.Equal(GameInputEvent.MOVE_LEFT | GameInputEvent.MOVE_DOWN, InputHelper.GetInput(input.GetInput()));
		Assert.False(InputHelper.CheckInput(input.GetInput(), GameInputEvent.MOVE_UP));
	}
}
