/*
 * Tests of the level-selector menu. Menu starts Main and builds the analytics object, the event
 * system, the map camera looking at the origin from (0, 10, −10), ten world-0 markers and
 * LevelSelectorGUI, then runs one frame. SavePlayer's arguments are gold, diamonds, the reached
 * level and the gift flag, in the order the gift test reads them back. Pad input uses Hold and
 * Pad, and marker colors show their locked, reached or focused state.
 */
using System.Linq;
using OnePF;
using QuareDor.Api;
using QuareDor.Menu;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;
using Xunit;

public class MenuTests : Stage
{
	private LevelSelectorView[] markers;
	private SmoothMousePan cameraPan;

	/// <summary>
	/// The menu scene over the started game: the analytics object, the map camera, ten markers of world
	/// 0 two units apart (1 and 2 with a tutorial) and the level selector.
	/// </summary>
	private LevelSelectorGUI Menu()
	{
		StartMain();
		GameObject analytics = new GameObject("GAv3");
		analytics.tag = "GAv3";
		analytics.AddComponent<GoogleAnalyticsV3>();
		new GameObject("EventSystem").AddComponent<EventSystem>();
		GameObject camera = new GameObject("MapCamera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		cameraPan = camera.AddComponent<SmoothMousePan>();
		camera.transform.position = new Vector3(0, 10, -10);
		camera.transform.LookAt(Vector3.zero, Vector3.up);
		// Ten markers give world 0, levels 0 to 9.
		markers = Enumerable.Range(0, 10).Select(i => Marker(i)).ToArray();
		LevelSelectorGUI menu = new GameObject("Menu").AddComponent<LevelSelectorGUI>();
		Host.Frame();
		return menu;
	}

	private static LevelSelectorView Marker(int index)
	{
		GameObject marker = new GameObject("Marker" + index);
		// Marker i stands at z = 2i, and world = i / 10 is 0 for all ten. Markers 1 and 2 carry a
		// tutorial view.
		marker.transform.position = new Vector3(0, 0, 2 * index);
		marker.AddComponent<MeshRenderer>();
		marker.AddComponent<Collider>();
		if (index == 1 || index == 2)
		{
			marker.AddComponent<MenuTutorialView>();
		}
		LevelSelectorView view = marker.AddComponent<LevelSelectorView>();
		view.world = index / 10;
		view.level = index % 10;
		return view;
	}

	private static int Count(string shown)
	{
		return GUI.drawn.Count(d => d == shown);
	}

	private static void Hold(string control, bool down)
	{
		// Names starting with "joystick" are buttons; anything else is an axis, held at 1 or
		// released to 0.
		if (control.StartsWith("joystick"))
		{
			Input.SetButton(control, down);
		}
		else
		{
			Input.SetAxis(control, down ? 1 : 0);
		}
	}

	/// <summary>A pad button or axis held for one frame, then let go for one.</summary>
	private static void Pad(string control, float value = 1)
	{
		Hold(control, true);
		// For an axis this overrides Hold's 1, so −1 gives the opposite direction.
		Input.SetAxis(control, value);
		Host.Frame();
		Hold(control, false);
		// After the release, 0.22 seconds pass before the next pad input.
		Host.Run(0.22f);
	}

	[Fact]
	public void TheSelectorShowsThePlayersProgressAndTheEnemiesOfTheCurrentLevel()
	{
		SavePlayer("120", "7", "1-0", "0");
		LevelSelectorGUI menu = Menu();

		// The reached level "1-0" lies past all of world 0: marker 9 is yellow and marker 8 white.
		// Gold and diamonds are drawn with a leading space.
		Assert.Equal(Color.yellow, markers[9].renderer.material.color);
		Assert.Equal(Color.white, markers[8].renderer.material.color);
		Assert.Contains(" 120", GUI.drawn);
		Assert.Contains(" 7", GUI.drawn);

		Score.score = 450;
		Score.saveScoreForLevel("0-1");
		GameWorldLevel.currentWorldLevel = "0-1";
		GameWorldLevel.power = 3;
		Host.Frame();

		Assert.Contains(" 450", GUI.drawn);
		// For level 0-1 at power 3, the help shows boar5, four bombBlast, yak5 and eight
		// bombBlast: 14 entries.
		string[] help = GUI.drawn.SkipWhile(d => d != "boar5").Take(14).ToArray();
		Assert.Equal(new[] { "boar5" }.Concat(Enumerable.Repeat("bombBlast", 4)).Concat(new[] { "yak5" }).Concat(Enumerable.Repeat("bombBlast", 8)), help);
		Assert.Equal("Rate us", UniRate.Instance.messageTitle);
		NoExceptions();
	}

	[Fact]
	public void AClickedMarkerPicksItsLevelAndPlayLoadsTheGame()
	{
		SavePlayer("0", "0", "0-1", "0");
		Menu();

		// Marker 5 is past the reached level 0-1, so clicking it picks nothing and no Play button
		// appears.
		Host.MouseDown(markers[5].gameObject);
		Host.Frame();
		Assert.Equal(string.Empty, GameWorldLevel.currentWorldLevel);
		Assert.DoesNotContain("Play", GUI.drawn);

		Host.MouseDown(markers[1].gameObject);
		Host.Frame();
		Assert.Equal("0-1", GameWorldLevel.currentWorldLevel);
		Press("Play");

		Assert.Equal(LoaderData.Scenes.GAME, LoaderData.scenesToLoad);
		Assert.Equal("LoadingScene", Host.scenes.Last());
		NoExceptions();
	}

	[Fact]
	public void AMarkerClickedAgainAfterAnotherWasPickedPicksItsLevelBeforeItPlays()
	{
		SavePlayer("0", "0", "0-4", "0");
		Menu();

		foreach (int marker in new[] { 1, 0, 1 })
		{
			Host.MouseDown(markers[marker].gameObject);
			Host.Frame();
		}
		Assert.Equal("0-1", GameWorldLevel.currentWorldLevel);
		// Three clicks leave one LoadingScene; the next click on the picked marker adds the
		// second, with no frame between.
		Assert.Single(Host.scenes, "LoadingScene");

		Host.MouseDown(markers[1].gameObject);
		Assert.Equal(2, Host.scenes.Count(s => s == "LoadingScene"));
		Assert.Equal("0-1", GameWorldLevel.currentWorldLevel);
		NoExceptions();
	}

	[Fact]
	public void APadMovesFocusStepsMarkersUpToTheReachedOneAndTheCameraFollows()
	{
		Input.joystickNames = new[] { "XBOX 360 For Windows" };
		SavePlayer("0", "0", "0-2", "0");
		Menu();
		// With a pad, focus starts on the reached marker 2, shown green.
		Host.Run(0.22f);
		Assert.Equal(Color.green, markers[2].renderer.material.color);
		Transform camera = cameraPan.transform;

		Pad("1_Y axis");
		Assert.Equal(Color.green, markers[1].renderer.material.color);
		// The camera follows the focused marker at its z minus 10, for example 2 − 10 for marker
		// 1.
		Assert.Equal(2 - 10, camera.position.z, 3);

		Pad("1_Y axis", -1);
		Pad("1_Y axis", -1);
		Assert.Equal(Color.green, markers[2].renderer.material.color);
		Assert.Equal(4 - 10, camera.position.z, 3);

		// Left on the stick moves focus to SettingsButton and marker 2 returns to yellow; button 0
		// then opens the settings.
		Pad("1_X axis", -1);
		Assert.Equal("SettingsButton", GUI.GetNameOfFocusedControl());
		Assert.Equal(Color.yellow, markers[2].renderer.material.color);
		Pad("joystick 1 button 0");
		Assert.Contains("Music", GUI.drawn);
		NoExceptions();
	}

	[Fact]
	public void APadPicksALevelClosesItsTutorialAndStartsTheLevel()
	{
		Input.joystickNames = new[] { "XBOX 360 For Windows" };
		SavePlayer("0", "0", "0-1", "0");
		Menu();
		Host.Run(0.22f);

		Pad("joystick 1 button 0");
		Assert.Equal("0-1", GameWorldLevel.currentWorldLevel);
		// While its tutorial is open, the marker's collider is off and left on the stick does not
		// reach SettingsButton.
		Assert.False(markers[1].collider.enabled, "the tutorial takes the marker's input");
		Assert.Contains("OK", GUI.drawn);
		Pad("1_X axis", -1);
		Assert.NotEqual("SettingsButton", GUI.GetNameOfFocusedControl());

		// Button 1 closes the tutorial and re-enables the collider; button 0 then plays the level.
		Pad("joystick 1 button 1");
		Assert.True(markers[1].collider.enabled);
		Assert.DoesNotContain("OK", GUI.drawn);
		Pad("joystick 1 button 0");

		Assert.Equal(LoaderData.Scenes.GAME, LoaderData.scenesToLoad);
		Assert.Equal(2, Host.scenes.Count(s => s == "LoadingScene"));
		NoExceptions();
	}

	private static void Escape()
	{
		Input.SetKey(KeyCode.Escape, true);
		Host.Frame();
		// The key is released without a frame, so the next frame the test runs sees it up.
		Input.SetKey(KeyCode.Escape, false);
	}

	[Fact]
	public void TheQuitDialogQuitsOnYesAndClosesOnNoByMouseOrPad()
	{
		Input.joystickNames = new[] { "Gamepad" };
		Menu();

		Escape();
		Assert.Contains("Yes", GUI.drawn);
		// The quit dialog disables the camera pan; both OK and pad button 0 close it and enable
		// the pan again.
		Assert.False(cameraPan.enabled);
		Press("OK");
		Host.Frame();
		Assert.DoesNotContain("Yes", GUI.drawn);
		Assert.True(cameraPan.enabled);

		Escape();
		Pad("joystick 1 button 0");
		Assert.DoesNotContain("Yes", GUI.drawn);
		Assert.True(cameraPan.enabled);
		Host.MouseDown(markers[0].gameObject);
		Assert.Equal("0-0", GameWorldLevel.currentWorldLevel);
		Assert.False(Host.quit);

		Press("QuitButton");
		Press("NO");
		Assert.True(Host.quit);
	}

	[Fact]
	public void ControllerHelpOpensByItsButtonOrThePadAndClosesByOkAOrEscape()
	{
		Input.joystickNames = new[] { "Gamepad" };
		Menu();

		Press("ControllerHelpButton");
		Host.Frame();
		// Controller help opens with focus on OK. Twice left on the stick and then button 0 also
		// open it; button 0 again closes it.
		Assert.Equal("OK", GUI.GetNameOfFocusedControl());
		Press("OK");
		Host.Frame();
		Assert.Equal(0, Count("OK"));

		Host.Run(0.22f);
		Pad("1_X axis", -1);
		Pad("1_X axis", -1);
		Pad("joystick 1 button 0");
		Assert.Equal(1, Count("OK"));
		Pad("joystick 1 button 0");
		Assert.Equal(0, Count("OK"));

		Press("ControllerHelpButton");
		// Escape closes the help without opening the quit dialog.
		Escape();
		Host.Frame();
		Host.Frame();
		Assert.Equal(0, Count("OK"));
		Assert.DoesNotContain("Yes", GUI.drawn);
		NoExceptions();
	}

	[Fact]
	public void SettingsSaveMusicAndSoundAndCloseBackToTheMap()
	{
		// Music is stored as 0 so the Music button's toggle can be seen as 1; settings values come
		// back as long.
		new SqliteDatabase("config.db").ExecuteNonQuery("UPDATE settings SET music = 0");
		Menu();

		Press("SettingsButton");
		Assert.False(markers[0].collider.enabled);
		// Opening the settings disables colliders of reachable markers and the camera pan; a
		// locked marker keeps its collider.
		Assert.True(markers[5].collider.enabled, "a locked marker keeps its collider");
		Assert.False(cameraPan.enabled);
		Press("Music");
		Press("Sound");
		Assert.Equal(1L, Setting("music"));
		Assert.Equal(0L, Setting("sound"));

		Press("Close");
		Host.Frame();
		Assert.DoesNotContain("Music", GUI.drawn);
		Assert.True(markers[0].collider.enabled);
		Assert.True(cameraPan.enabled);
		NoExceptions();
	}

	[Fact]
	public void TheGamesButtonSignsInAndOpensAchievementsLeaderboardsAndSignOut()
	{
		Menu();

		// The first press signs in and saves gamesAutoSign as 1. Later presses open achievements
		// and leaderboards, and signing out saves 0 and hides them.
		Press("GoogleGames");
		Host.Frame();
		Assert.True(Social.localUser.authenticated);
		Assert.Equal(1L, Setting("gamesAutoSign"));

		Press("GoogleGames");
		Press("Achievements");
		Press("Leaderboards");
		Press("Sign out");

		Assert.Equal(new[] { "Authenticate", "ShowAchievementsUI", "ShowLeaderboardUI", "SignOut" }, Local.calls);
		Assert.False(Social.localUser.authenticated);
		Assert.Equal(0L, Setting("gamesAutoSign"));
		Host.Frame();
		Assert.DoesNotContain("Achievements", GUI.drawn);
		NoExceptions();
	}

	[Fact]
	public void TheGiftAddsGoldAndDiamondsOnceWhenTheStoreOffersIt()
	{
		// When the store lists "Gold pack 5.0" under gold_pack1, the gift adds 10000 gold (100 →
		// 10100) and 100 diamonds (2 → 102) and sets giftUsed to 1.
		OpenIAB.storeDetails["gold_pack1"] = new SkuDetails { Title = "Gold pack 5.0" };
		SavePlayer("100", "2", "0-0", "0");
		Menu();

		Press("Get gift!");
		Host.Frame();

		Assert.Equal("10100", Player("gold"));
		Assert.Equal("102", Player("diamond"));
		Assert.Equal("1", Player("giftUsed"));
		Assert.Contains(" 10100", GUI.drawn);
		Assert.DoesNotContain("Get gift!", GUI.drawn);
		NoExceptions();
	}

	[Theory]
	[InlineData(null, "0")]
	[InlineData("Gold pack", "0")]
	[InlineData("Gold pack 5.0", "1")]
	public void NoGiftWithoutTheStoresOfferOrOnceUsed(string title, string giftUsed)
	{
		// Three cases: no store entry, a title without "5.0", or a gift already used. In each, no
		// gift button is drawn and the gold stays at 100.
		if (title != null)
		{
			OpenIAB.storeDetails["gold_pack1"] = new SkuDetails { Title = title };
		}
		SavePlayer("100", "2", "0-0", giftUsed);
		Menu();

		Assert.Contains(" 100", GUI.drawn);
		Assert.DoesNotContain("Get gift!", GUI.drawn);
		NoExceptions();
	}
}
