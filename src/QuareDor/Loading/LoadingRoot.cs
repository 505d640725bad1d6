/*
 * Runs once when the loading scene starts. It frees memory, sets the interface language, sets the
 * localized loading texture, then loads the scenes chosen by LoaderData.scenesToLoad. If the saved
 * language is "None" or "ENG", a language is picked from the system language and saved through the
 * language API; otherwise the saved name is applied as is. The language is set before the texture
 * lookup so the texture comes from the chosen language.
 */
using System;
using UnityEngine;
using QuareDor.Api;
using SmartLocalization;

namespace QuareDor.Loading
{
	public class LoadingRoot : MonoBehaviour
	{
		private LanguageApi LangApi= new LanguageApi();
		private LanguageManager thisLanguageManager;
		private string ingameLanguage = string.Empty;
        private GameObject logoObject;
        private GUITexture logoTexture;

        private void Start()
        {
			// Collecting first lets managed objects left from the previous scene release their
			// references before unused assets are unloaded.
			GC.Collect();

			// frees loaded asset from memory
			Resources.UnloadUnusedAssets();

			thisLanguageManager = LanguageManager.Instance;

			ingameLanguage = LangApi.getLanguage();
			// A saved "ENG" is treated like no choice and is replaced by detection; for example, a
			// Japanese system applies "ja-rJP" and saves "Japanese", so the next start takes the
			// else branch.
			if(ingameLanguage.Equals("None") || ingameLanguage.Equals("ENG")) {
				switch(Application.systemLanguage.ToString()) {
					case "Slovak":
						thisLanguageManager.ChangeLanguage ("sk-rSK");
						LangApi.setLanguage("Slovak");
						break;
					case "Japanese":
						thisLanguageManager.ChangeLanguage ("ja-rJP");
						LangApi.setLanguage("Japanese");
						break;
					case "Chinese":
						thisLanguageManager.ChangeLanguage ("zh-rCN");
						LangApi.setLanguage("Chinese");
						break;
					case "English":
						thisLanguageManager.ChangeLanguage ("en");
						LangApi.setLanguage("English");
						break;
					case "Spanish":
						thisLanguageManager.ChangeLanguage ("es");
						LangApi.setLanguage("Spanish");
						break;
					case "German":
						thisLanguageManager.ChangeLanguage ("de");
						LangApi.setLanguage("German");
						break;
					case "French":
						thisLanguageManager.ChangeLanguage ("fr");
						LangApi.setLanguage("French");
						break;
					case "Portuguese":
						thisLanguageManager.ChangeLanguage ("pt-rBR");
						LangApi.setLanguage("Portuguese");
						break;
					// Any system language not listed falls back to English and saves "English".
					default: 
						thisLanguageManager.ChangeLanguage ("en");
						LangApi.setLanguage("English");
						break;
				}
			} else {
				// Saved names match those written above; an unknown saved name shows English but
				// is left unchanged in storage.
				switch(ingameLanguage) {
					case "Slovak":
						thisLanguageManager.ChangeLanguage ("sk-rSK");
						break;
					case "Japanese":
						thisLanguageManager.ChangeLanguage ("ja-rJP");
						break;
					case "Chinese":
						thisLanguageManager.ChangeLanguage ("zh-rCN");
						break;
					case "English":
						thisLanguageManager.ChangeLanguage ("en");
						break;
					case "Spanish":
						thisLanguageManager.ChangeLanguage ("es");
						break;
					case "German":
						thisLanguageManager.ChangeLanguage ("de");
						break;
					case "French":
						thisLanguageManager.ChangeLanguage ("fr");
						break;
					case "Portuguese":
						thisLanguageManager.ChangeLanguage ("pt-rBR");
						break;
					default: 
						thisLanguageManager.ChangeLanguage ("en");
						break;
				}
			}

			logoObject = GameObject.FindGameObjectWithTag("logo");
			GUITexture logo = GameObject.Find("LoadingLogo").GetComponent("GUITexture") as GUITexture;
			GUITexture text = GameObject.Find("Loading").GetComponent("GUITexture") as GUITexture;
				
			text.texture = thisLanguageManager.GetTexture ("HeroPanda."+"selectlevelforhelp");


			// LoadLevel replaces the loading scene and the additive call then adds a second scene
			// on top, so their order matters; for GAME that gives GameScene plus UIScene. An
			// unlisted value loads nothing and the loading scene stays.
			switch( LoaderData.scenesToLoad ) {
				case LoaderData.Scenes.MENU:
					Application.LoadLevel("LevelSelectorScene");
					break;
				case LoaderData.Scenes.GAME:
					Application.LoadLevel("GameScene");
					Application.LoadLevelAdditive("UIScene");
					break;
				case LoaderData.Scenes.FIRST_LOADING:
					Application.LoadLevel("LevelSelectorScene");
					Application.LoadLevelAdditive("MenuScene");
					break;
				case LoaderData.Scenes.STORYBOARD:
					Application.LoadLevel("StoryboardScene");
					break;
				case LoaderData.Scenes.BOSSFIGHT:
					Application.LoadLevel("BossFightScene");
					break;
				default:
					break;

			}
			
		}
	}
}
