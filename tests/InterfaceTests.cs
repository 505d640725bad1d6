/*
 * Tests of the in-game UI views. Each setup starts Main, builds one view (UIView, the popup view
 * with its light and analytics object, or touch controls with named child buttons) and runs a
 * frame. Listen then records each global signal as a string in heard, so assertions compare the
 * ordered list of what was sent. State dispatches a UIState and runs a frame; GUI.drawn holds the
 * labels drawn in the latest GUI pass.
 */
using System.Collections.Generic;
using System.Linq;
using QuareDor;
using QuareDor.Api;
using QuareDor.UI;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using UnityEngine.SocialPlatforms;
using Xunit;

public class InterfaceTests : Stage
{
	/// <summary>
	/// The record of heard signals, in the order their listeners ran, for the whole test.
	/// </summary>
	private readonly List<string> heard = new List<string>();

	/// <summary>Records the global signals the interface sends.</summary>
	private void Listen()
	{
		// Listen runs after each setup frame, so nothing sent during setup is recorded. The tests'
		// own State dispatches are recorded through this listener as the state's name.
		Main.GetInstance<GlobalUIStatusSignal>().AddListener(state => heard.Add(state.ToString()));
		Main.GetInstance<GlobalPauseGameSignal>().AddListener(() => heard.Add("pause"));
		Main.GetInstance<GlobalUnpauseGameSignal>().AddListener(() => heard.Add("unpause"));
		Main.GetInstance<GlobalRestartGameSignal>().AddListener(path => heard.Add("restart " + path));
		Main.GetInstance<GlobalQuitToMenuSignal>().AddListener(() => heard.Add("quit"));
		Main.GetInstance<GlobalPlaceBombSignal>().AddListener(() => heard.Add("bomb"));
		Main.GetInstance<GlobalDetonateBombsSignal>().AddListener(() => heard.Add("detonate"));
		Main.GetInstance<GlobalSetShieldSignal>().AddListener(() => heard.Add("shield"));
		Main.GetInstance<GlobalChangeCameraSignal>().AddListener(() => heard.Add("camera"));
	}

	private static void State(UIState state)
	{
		Main.GetInstance<GlobalUIStatusSignal>().Dispatch(state);
		Host.Frame();
	}

	[Fact]
	public void TheInGameButtonsSendTheGlobalSignalsAndStates()
	{
		StartMain();
		new GameObject("UI").AddComponent<UIView>();
		Host.Frame();
		Listen();

		State(UIState.MENU);
		// In the MENU state the Quit button sets Host.quit.
		Press("Quit");
		Assert.True(Host.quit);

		Main.GetInstance<IGameModel>().loadedLevelPath = "world01/level02";
		State(UIState.PAUSE_MENU);
		// One more frame so the pause menu draws its three buttons.
		Host.Frame();
		Assert.Equal(new[] { "Resume Game", "Restart Game", "Quit To Menu" }, GUI.drawn);
		Press("Restart Game");
		State(UIState.PAUSE_MENU);
		Press("Resume Game");
		State(UIState.PAUSE_MENU);
		Press("Quit To Menu");

		// Trace: Restart sends the path set above and then GAME, Resume sends unpause and then
		// GAME, and Quit To Menu sends quit and then MENU.
		Assert.Equal(new[] { "MENU", "PAUSE_MENU", "restart world01/level02", "GAME", "PAUSE_MENU", "unpause", "GAME", "PAUSE_MENU", "quit", "MENU" }, heard);
		// Sending RESUME leads to GAME as the last state heard.
		State(UIState.RESUME);
		Assert.Equal("GAME", heard.Last());
		NoExceptions();
	}

	private UiPopUpView view;
	private Light light;
	private GoogleAnalyticsV3 analytics;

	/// <summary>The UI scene's popup view with the analytics object and the scene light it dims.</summary>
	private void Popups()
	{
		StartMain();
		GameObject gAv3 = new GameObject("GAv3");
		gAv3.tag = "GAv3";
		analytics = gAv3.AddComponent<GoogleAnalyticsV3>();
		light = new GameObject("Light").AddComponent<Light>();
		GameObject popup = new GameObject("PopUp");
		// The object is inactive while the component is added, so gameLight is assigned before
		// Unity runs the view's Awake on activation.
		popup.SetActive(false);
		view = popup.AddComponent<UiPopUpView>();
		view.gameLight = light;
		popup.SetActive(true);
		Host.Frame();
		Listen();
	}

	[Fact]
	public void EachStateShowsItsPopupAndItsButtonsSendTheirSignals()
	{
		Popups();

		State(UIState.PAUSE_MENU);
		Assert.Equal(new[] { "Pause", "Resume", "Quit To Menu" }, GUI.drawn);
		// Under the pause menu the light dims to 0.01; after Resume it goes back to 0.7 and
		// nothing is drawn.
		Assert.Equal(0.01f, light.intensity);
		Press("Resume");
		Host.Frame();
		Assert.Empty(GUI.drawn);
		Assert.Equal(0.7f, light.intensity);

		// The shop focuses the control named after this option number.
		view.shopOptionNum = 1;
		State(UIState.PAUSE_SHOP);
		Assert.Equal("ShopOption1", GUI.GetNameOfFocusedControl());
		Press("Pause Menu");

		State(UIState.HELP);
		Press("OK");

		Assert.Equal(new[] { "PAUSE_MENU", "unpause", "RESUME", "PAUSE_SHOP", "pause", "PAUSE_MENU", "pause", "HELP", "unpause", "RESUME" }, heard);
		// The shop popup logs the same pause screen as the pause menu.
		Assert.Equal(new[] { "Screen Pause Window", "Screen Pause Window", "Screen Controller Help Window" }, analytics.logged);

		State(UIState.LEVEL_FAILED);
		// The popup records its start time when the state is dispatched, which is one frame before
		// the current time.
		Assert.Equal(Time.time - Time.deltaTime, view.startTime);
		Assert.Contains("Level failed", GUI.drawn);
		// Time stays stopped until Quit To Menu restores timeScale to 1 and loads LoadingScene
		// with MENU as its target.
		Time.timeScale = 0;
		Press("Quit To Menu");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(LoaderData.Scenes.MENU, LoaderData.scenesToLoad);
		Assert.Equal("LoadingScene", Host.scenes.Last());
		NoExceptions();
	}

	[Fact]
	public void ACompletedLevelSavesAndPostsItsScoreAndReportsTheWin()
	{
		Popups();
		// The local user is authenticated so that leaderboard and achievement calls are made.
		Social.localUser.Authenticate(success => { });
		Host.Frame();
		// Three gold collectables are reported as 300 gold in both analytics outputs: 3 × 100.
		Main.GetInstance<ICollectablesModel>().goldCollectablesCount = 3;
		// Level "0-9" posts its score to the boss leaderboard. The second run with "0-0" reports
		// achievement progress instead and posts no second score.
		GameWorldLevel.currentWorldLevel = "0-9";
		Score.score = 500;
		int events = UniRate.Instance.eventCount;

		State(UIState.LEVEL_COMPLETED);

		Assert.Equal(500, Score.getScoreForLevel("0-9"));
		Assert.Contains("ReportScore <LEADERBOARD_ID_BOSS01> 500", Local.calls);
		Assert.DoesNotContain(Local.calls, c => c.StartsWith("ReportProgress"));
		Assert.Equal(events + 1, UniRate.Instance.eventCount);
		Assert.Contains("Level completed! Score: 500", GUI.drawn);
		KeyValuePair<string, IDictionary<string, object>> win = UnityAnalytics.events.Single();
		Assert.Equal("LevelFinished", win.Key);
		Assert.Equal("Win", win.Value["Win/Fail/Quit"]);
		Assert.Equal(300, win.Value["Gold"]);
		Assert.Contains("0-9 Win Gold 300", analytics.logged);
		Assert.Contains("Screen Winning Window", analytics.logged);

		GameWorldLevel.currentWorldLevel = "0-0";
		Score.score = 200;
		State(UIState.LEVEL_COMPLETED);
		Assert.Contains("ReportProgress ACHIEVEMENT_ID_PLACEHOLDER 100", Local.calls);
		Assert.Single(Local.calls, c => c.StartsWith("ReportScore"));
		NoExceptions();
	}

	[Fact]
	public void ALevelIdThatDoesNotParseStopsTheCompletedPopupBeforeTheScoreIsSaved()
	{
		Popups();
		GameWorldLevel.currentWorldLevel = "a-b";
		Score.score = 500;

		// "a-b" does not parse as a level id. The FormatException leaves Dispatch before the score
		// is saved or any analytics event is sent.
		Assert.Throws<System.FormatException>(() => Main.GetInstance<GlobalUIStatusSignal>().Dispatch(UIState.LEVEL_COMPLETED));

		Assert.Equal(0, Score.getScoreForLevel("a-b"));
		Assert.Empty(UnityAnalytics.events);
	}

	[Fact]
	public void TutorialsPauseTheGameAndShowTheirWindowUntilTheGameGoesOn()
	{
		Popups();
		GameWorldLevel.currentWorldLevel = "0-1";

		// Each tutorial state first sends pause and logs the tutorial screen; GAME clears the
		// drawn window.
		State(UIState.TUTORIAL);
		Assert.Contains("OK", GUI.drawn);
		State(UIState.TUTORIAL_COLLECTABLE);
		State(UIState.GAME);

		Assert.Equal(new[] { "pause", "TUTORIAL", "pause", "TUTORIAL_COLLECTABLE", "GAME" }, heard);
		Assert.Empty(GUI.drawn);
		Assert.Equal(new[] { "Screen Tutorial Window", "Screen Tutorial Window" }, analytics.logged);
	}

	private TouchControlsView controls;
	private readonly Dictionary<string, TouchButtonView> buttons = new Dictionary<string, TouchButtonView>();

	/// <summary>
	/// Each button gets a renderer and a collider as the scene's buttons have, and is stored in
	/// buttons under its name.
	/// </summary>
	private TouchButtonView Button(GameObject parent, string name)
	{
		GameObject button = new GameObject(name);
		button.transform.parent = parent.transform;
		button.AddComponent<MeshRenderer>();
		button.AddComponent<Collider>();
		buttons[name] = button.AddComponent<TouchButtonView>();
		return buttons[name];
	}

	/// <summary>The UI scene's touch controls, each button a child with its renderer, as the scene holds them.</summary>
	private void TouchControls()
	{
		StartMain();
		GameObject root = new GameObject("TouchControls");
		// The root stays inactive while fields are assigned, so every button reference is set
		// before TouchControlsView's Awake.
		root.SetActive(false);
		controls = root.AddComponent<TouchControlsView>();
		controls.pauseButton = Button(root, "pause");
		controls.changeCameraButton = Button(root, "camera");
		controls.plantBombButton = Button(root, "bomb");
		controls.detonateBombsButton = Button(root, "detonate");
		controls.shieldButton = Button(root, "shield");
		controls.tntButton = Button(root, "tnt");
		controls.detonatorSelector = Button(root, "detonatorSelector");
		controls.shieldSelector = Button(root, "shieldSelector");
		controls.tntSelector = Button(root, "tntSelector");
		controls.arrowButton = Button(root, "arrow");
		controls.emptyButton = Button(root, "empty");
		GameObject panel = new GameObject("Specials");
		panel.transform.parent = root.transform;
		controls.specialsPanel = panel.AddComponent<SpecialsSelectorView>();
		new GameObject("BG").transform.parent = root.transform;
		root.SetActive(true);
		Host.Frame();
		Listen();
	}

	private static void PadButton(int button)
	{
		// Pressed for one frame and released for the next, so a press and a release are each seen
		// in their own frame.
		Input.SetButton("joystick 1 button " + button, true);
		Host.Frame();
		Input.SetButton("joystick 1 button " + button, false);
		Host.Frame();
	}

	[Fact]
	public void TouchControlsAreLaidOutFromTheCornersAndPressesReachTheGlobalSignals()
	{
		TouchControls();
		IScreenUtil screen = Main.GetInstance<IScreenUtil>();

		// Buttons are placed at offsets from the screen corners: plant bomb at (−1.2, 1.2, −0.5)
		// from the bottom right, pause at (−1, −0.8, 0) from the top right.
		Assert.Equal(screen.GetAnchorPosition(ScreenAnchor.RIGHT, ScreenAnchor.BOTTOM) + new Vector3(-1.2f, 1.2f, -0.5f), controls.plantBombButton.transform.position);
		Assert.Equal(screen.GetAnchorPosition(ScreenAnchor.RIGHT, ScreenAnchor.TOP) + new Vector3(-1f, -0.8f, 0f), controls.pauseButton.transform.position);
		// Selectors start disabled and the specials panel hidden until powerups unlock them.
		Assert.False(controls.shieldSelector.enabled);
		Assert.False(controls.specialsPanel.gameObject.activeSelf);

		// Escape sends pause and then PAUSE_MENU, and the controls track PAUSE_MENU as their
		// current state.
		Input.SetKey(KeyCode.Escape, true);
		Host.Frame();
		Input.SetKey(KeyCode.Escape, false);
		Host.Frame();
		Assert.Equal(new[] { "pause", "PAUSE_MENU" }, heard);
		Assert.Equal(UIState.PAUSE_MENU, controls.currentState);

		State(UIState.PAUSE_SHOP);
		// In the pause shop, Escape opens the specials panel.
		Input.SetKey(KeyCode.Escape, true);
		Host.Frame();
		Input.SetKey(KeyCode.Escape, false);
		Host.Frame();
		Assert.True(controls.specialsPanel.gameObject.activeSelf);

		// With a pad, buttons 0 and 5 both plant a bomb and button 3 changes the camera; going
		// back to GAME hides the panel.
		Input.joystickNames = new[] { "Gamepad" };
		State(UIState.GAME);
		heard.Clear();
		PadButton(0);
		PadButton(5);
		PadButton(3);
		Assert.Equal(new[] { "bomb", "bomb", "camera" }, heard);
		Assert.False(controls.specialsPanel.gameObject.activeSelf);
		NoExceptions();
	}

	[Fact]
	public void ATapPressesAnEnabledTouchButtonAsItLiftsAndADisabledOneIgnoresIt()
	{
		TouchControls();
		// The disabled selector gets a listener so the test can show that its tap sends nothing.
		controls.shieldSelector.pressedSignal.AddListener(() => heard.Add("shield selector"));

		Host.MouseDown(controls.plantBombButton.gameObject);
		// A press fires on release, not on mouse down.
		Assert.Empty(heard);
		Host.MouseUp(controls.plantBombButton.gameObject);
		Host.MouseDown(controls.shieldSelector.gameObject);
		Host.MouseUp(controls.shieldSelector.gameObject);
		Host.MouseDown(controls.pauseButton.gameObject);
		Host.MouseUp(controls.pauseButton.gameObject);

		Assert.Equal(new[] { "bomb", "pause", "PAUSE_MENU" }, heard);
	}

	[Fact]
	public void PowerupsUnlockTheirSelectorsAndPadXUsesTheLastUnlocked()
	{
		TouchControls();
		Input.joystickNames = new[] { "Gamepad" };
		IPlayerModel player = Main.GetInstance<IPlayerModel>();

		// Pad button 2 sends nothing while no powerup is unlocked.
		PadButton(2);
		Assert.Empty(heard);

		player.hasDetonator = true;
		Host.Frame();
		PadButton(2);
		// Unlocking the detonator enables its selector and turns it white within one frame.
		Assert.True(controls.detonatorSelector.enabled);
		Assert.Equal(Color.white, controls.detonatorSelector.renderer.material.color);
		Assert.Equal(new[] { "detonate" }, heard);

		player.shield = 1;
		player.hasTNT = true;
		Host.Frame();
		// With shield and TNT also unlocked, button 2 sends shield and the shield button becomes
		// the active powerup.
		PadButton(2);
		Assert.Equal(new[] { "detonate", "shield" }, heard);
		Assert.Same(controls.shieldButton, controls.activePowerupButton);
		Assert.True(controls.tntSelector.enabled);
		Assert.Equal(Color.white, controls.tntSelector.renderer.material.color);
		NoExceptions();
	}
}
