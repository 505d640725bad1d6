/*
 * Tests start the first scene with StartMain and check what one frame of setup leaves behind:
 * store SKU mappings, the active social platform, bindings in the main injection context, a
 * default player row and a request for the loading scene. Further tests click a world-menu button
 * and switch the platform to Android to see ads configured live.
 */
using System.Collections.Generic;
using GooglePlayGames;
using OnePF;
using QuareDor;
using QuareDor.Main;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class StartTests : Stage
{
	[Fact]
	public void MainRootBindsTheMainContextAndAsksForTheLoadingScene()
	{
		GameObject main = StartMain();

		Assert.Contains("Warning: Unity Ads not supported on this platform", Host.log);
		// The SKU map is looked up by the game's product id, then by store constant.
		Assert.Equal("dl_gold_pack1", OpenIAB.skuMap["gold_pack1"][OpenIAB_Android.STORE_AMAZON]);
		Assert.Equal("YOUR_SAMSUNG_ITEM_GROUP_ID/tnt", OpenIAB.skuMap["tnt"][OpenIAB_Android.STORE_SAMSUNG]);
		Assert.IsType<PlayGamesPlatform>(Social.Active);
		Assert.Same(main.GetComponentInChildren<Camera>(), Main.GetInstance(typeof(Camera), QuareDorElement.GAME_CAMERA));
		Assert.Same(Main.GetInstance<IGameModel>(), Main.GetInstance<IGameModel>());
		Assert.NotNull(main.GetComponent<MainMediator>());
		Assert.Equal("0-0", Player("level_completed"));
		Assert.Equal("0", Player("giftUsed"));
		// The first frame only requests the loading scene. The next frame performs the load, and
		// the main object must survive it.
		Assert.Equal(new[] { "LoadingScene" }, Host.scenes);
		Assert.Equal(LoaderData.Scenes.FIRST_LOADING, LoaderData.scenesToLoad);
		Host.Frame();
		Assert.True(main, "MainView keeps the main object across the scene load");
		NoExceptions();
	}

	[Fact]
	public void TheWorldMenuStartsOnlyTheLevelWhoseButtonIsClicked()
	{
		MainView view = StartMain().GetComponent<MainView>();
		List<string> started = new List<string>();
		view.gameActionSignal.AddListener((button, path) => started.Add(button + " " + path));
		List<World> worlds = Main.GetInstance<ICommonConfig>().worlds;

		view.RenderWorldMenu(worlds, 0);
		GUI.Click("Level 2");
		// Rendering again after the click checks that only the clicked button fires, once, with
		// its world/level path.
		view.RenderWorldMenu(worlds, 0);

		Assert.Equal(new[] { "START_GAME world01/level02" }, started);
	}

	[Fact]
	public void AdsAreSetUpLiveWhereThePlatformSupportsThem()
	{
		Application.platform = RuntimePlatform.Android;

		StartMain();

		Assert.Equal("YOUR_UNITY_ADS_GAME_ID", Advertisement.gameId);
		Assert.False(Advertisement.testMode);
		Assert.True(Advertisement.allowPrecache);
		Assert.DoesNotContain("Warning: Unity Ads not supported on this platform", Host.log);
	}
}
