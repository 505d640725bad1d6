/*
 * Tests of the logo and loading scenes. LoadingScene builds the logo, the two GUITextures and
 * LoadingRoot; one frame then lets the loader choose a language, set the loading texture to that
 * language's help image and ask Host for the scenes of LoaderData.scenesToLoad. The chosen
 * language is saved in config.db and read back through LanguageApi.
 */
using QuareDor.Api;
using QuareDor.Loading;
using SmartLocalization;
using UnityEngine;
using Xunit;

public class LoadingTests : Stage
{
	private static GUITexture LoadingScene()
	{
		new GameObject("Logo").tag = "logo";
		new GameObject("LoadingLogo").AddComponent<GUITexture>();
		GUITexture loading = new GameObject("Loading").AddComponent<GUITexture>();
		new GameObject("Root").AddComponent<LoadingRoot>();
		return loading;
	}

	private static void SaveLanguage(string language)
	{
		// Writes the language column of the settings table directly to stand for an earlier saved
		// choice.
		new SqliteDatabase("config.db").ExecuteNonQuery("UPDATE settings SET language = @p0", language);
	}

	[Fact]
	public void LogoWaitsTwoSecondsThenAsksForTheFirstLoading()
	{
		new GameObject("Logo").AddComponent<LogoRoot>();

		// The logo waits 2 seconds: nothing is loaded at 1.9 seconds, and LoadingScene with
		// FIRST_LOADING is loaded by 2.1 seconds.
		Host.Run(1.9f);
		Assert.Empty(Host.scenes);
		Host.Run(0.2f);

		Assert.Equal(new[] { "LoadingScene" }, Host.scenes);
		Assert.Equal(LoaderData.Scenes.FIRST_LOADING, LoaderData.scenesToLoad);
	}

	[Fact]
	public void LoadingTakesTheSystemLanguageSavesItAndLoadsTheGameScenes()
	{
		// German as the system language with nothing saved gives the "de" help texture and saves
		// "German"; the GAME target loads two scenes.
		Application.systemLanguage = SystemLanguage.German;
		LoaderData.scenesToLoad = LoaderData.Scenes.GAME;
		GUITexture loading = LoadingScene();

		Host.Frame();

		Assert.Equal("de/HeroPanda.selectlevelforhelp", loading.texture.name);
		Assert.Equal("German", new LanguageApi().getLanguage());
		Assert.Equal(new[] { "GameScene", "UIScene" }, Host.scenes);
		NoExceptions();
	}

	[Theory]
	[InlineData(LoaderData.Scenes.MENU, new[] { "LevelSelectorScene" })]
	[InlineData(LoaderData.Scenes.FIRST_LOADING, new[] { "LevelSelectorScene", "MenuScene" })]
	[InlineData(LoaderData.Scenes.STORYBOARD, new[] { "StoryboardScene" })]
	[InlineData(LoaderData.Scenes.BOSSFIGHT, new[] { "BossFightScene" })]
	public void EachLoadingTargetAsksForItsScenes(LoaderData.Scenes target, string[] scenes)
	{
		LoaderData.scenesToLoad = target;
		LoadingScene();

		Host.Frame();

		Assert.Equal(scenes, Host.scenes);
	}

	[Fact]
	public void ASavedLanguageIsAppliedAsItIsAndAnOldEngIsTakenAsUnset()
	{
		// A saved "Japanese" wins over the French system language. A saved "ENG" counts as unset,
		// so the system language is used and saved.
		Application.systemLanguage = SystemLanguage.French;
		SaveLanguage("Japanese");
		GUITexture loading = LoadingScene();
		Host.Frame();
		Assert.Equal("ja-rJP/HeroPanda.selectlevelforhelp", loading.texture.name);
		Assert.Equal("Japanese", new LanguageApi().getLanguage());

		SaveLanguage("ENG");
		loading = LoadingScene();
		Host.Frame();
		Assert.Equal("fr/HeroPanda.selectlevelforhelp", loading.texture.name);
		Assert.Equal("French", new LanguageApi().getLanguage());
	}

	[Fact]
	public void AnUnknownSavedLanguageShowsEnglishAndStaysSaved()
	{
		// An unknown saved name shows the English image and is left in the database as it was.
		SaveLanguage("Klingon");
		GUITexture loading = LoadingScene();

		Host.Frame();

		Assert.Equal("en/HeroPanda.selectlevelforhelp", loading.texture.name);
		Assert.Equal("Klingon", new LanguageApi().getLanguage());
	}

	[Fact]
	public void AnUnlistedSystemLanguageFallsBackToEnglishAndSavesIt()
	{
		// Italian is not among the listed languages, so "en" is loaded and "English" saved.
		Application.systemLanguage = SystemLanguage.Italian;
		LoadingScene();

		Host.Frame();

		Assert.Equal("en", LanguageManager.Instance.LoadedLanguage);
		Assert.Equal("English", new LanguageApi().getLanguage());
	}

	[Fact]
	public void TheMenuIsLocalizedToTheSystemLanguage()
	{
		// The menu's Localize component loads "sk-rSK" for Slovak and saves "Slovak".
		Application.systemLanguage = SystemLanguage.Slovak;
		GameObject logo = new GameObject("Logo");
		logo.tag = "logo";
		logo.AddComponent<MeshRenderer>();
		new GameObject("Localize").AddComponent<Localize>();

		Host.Frame();

		Assert.Equal("sk-rSK", LanguageManager.Instance.LoadedLanguage);
		Assert.Equal("Áno", LanguageManager.Instance.GetTextValue("HeroPanda.yes"));
		Assert.Equal("Slovak", new LanguageApi().getLanguage());
		NoExceptions();
	}
}
