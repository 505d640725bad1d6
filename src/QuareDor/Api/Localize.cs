/*
 * Sets the game's display language at scene start from the language name saved in config.db,
 * falling back to the device language. Start reads the saved name through LanguageApi, then calls
 * LocalizeMe, which maps that name to a LanguageManager culture code. When nothing usable is
 * saved, the device language is mapped instead and its name is saved. Later starts then use the
 * stored choice.
 */
namespace QuareDor.Api {
	using UnityEngine;
	using SmartLocalization;
	using Jalvivio.UI;


	/// <summary>
	/// Class for changing language setting
	/// </summary>
	public class Localize : MonoBehaviour {


		private string titleText;
		private string settingsText;
		private GameObject logoObject;
        private GameObject GameMenuInterfaceObject;
		private Texture2D logoTexture;
		private LanguageManager thisLanguageManager;
		private MeshRenderer logoMeshRenderer;
		private ButtonEffect_clickable ButtonEffect_clickable_script;

        private LanguageApi LangApi = new LanguageApi();

        /// <summary>
        /// Holds the name read in Start; LocalizeMe depends on it, so Start must read it before
        /// calling LocalizeMe.
        /// </summary>
        private string ingameLanguage = string.Empty;

		//Using for initialization
		void Start () {

			//immediately find a reference to the language manager - creates instance of LanguageManager
			thisLanguageManager = LanguageManager.Instance;

            ingameLanguage = LangApi.getLanguage();

			//find game object with logo text
			logoObject = GameObject.FindGameObjectWithTag ("logo");
            
			//get MeshRenderer from game object
			logoMeshRenderer = logoObject.GetComponent<MeshRenderer>();


			//execute - LocalizeMe()
			LocalizeMe();

		}




		//method to localize texts of the game
		void LocalizeMe()
		{
            // "None" is what getLanguage returns when there is no settings row, and "ENG" is also
            // treated as unset. For example, a Japanese device gets ja-rJP and "Japanese" is
            // saved, so the next start takes the else branch.
            if (ingameLanguage.Equals("None") || ingameLanguage.Equals("ENG"))
            {
                // Matches the SystemLanguage enum name exactly; any name not listed, such as
                // ChineseSimplified, goes to the default case.
                switch (Application.systemLanguage.ToString())
                {
                    case "Slovak":
                        thisLanguageManager.ChangeLanguage("sk-rSK");
                        LangApi.setLanguage("Slovak");
                        break;

                    case "Japanese":
                        thisLanguageManager.ChangeLanguage("ja-rJP");
                        LangApi.setLanguage("Japanese");
                        break;

                    case "Chinese":
                        thisLanguageManager.ChangeLanguage("zh-rCN");
                        LangApi.setLanguage("Chinese");
                        break;

                    case "English":
                        thisLanguageManager.ChangeLanguage("en");
                        LangApi.setLanguage("English");
                        break;

                    case "Spanish":
                        thisLanguageManager.ChangeLanguage("es");
                        LangApi.setLanguage("Spanish");
                        break;

                    case "German":
                        thisLanguageManager.ChangeLanguage("de");
                        LangApi.setLanguage("German");
                        break;

                    case "French":
                        thisLanguageManager.ChangeLanguage("fr");
                        LangApi.setLanguage("French");
                        break;

                    case "Portuguese":
                        thisLanguageManager.ChangeLanguage("pt-rBR");
                        LangApi.setLanguage("Portuguese");
                        break;

                    // Unlisted device languages fall back to English, and "English" is saved, so
                    // the device language is not checked again on later starts.
                    default:
                        thisLanguageManager.ChangeLanguage("en");
                        LangApi.setLanguage("English");
                        break;
                }
            } else
            {
                // These names must match the ones written by the first switch, so both switches
                // need the same cases whenever a language is added.
                switch (ingameLanguage)
                {
                    case "Slovak":
                        thisLanguageManager.ChangeLanguage("sk-rSK");
                        break;

                    case "Japanese":
                        thisLanguageManager.ChangeLanguage("ja-rJP");
                        break;

                    case "Chinese":
                        thisLanguageManager.ChangeLanguage("zh-rCN");
                        break;

                    case "English":
                        thisLanguageManager.ChangeLanguage("en");
                        break;

                    case "Spanish":
                        thisLanguageManager.ChangeLanguage("es");
                        break;

                    case "German":
                        thisLanguageManager.ChangeLanguage("de");
                        break;

                    case "French":
                        thisLanguageManager.ChangeLanguage("fr");
                        break;

                    case "Portuguese":
                        thisLanguageManager.ChangeLanguage("pt-rBR");
                        break;

                    // An unknown saved name shows English but, unlike the first switch, is not
                    // overwritten in the database.
                    default:
                        thisLanguageManager.ChangeLanguage("en");
                        break;
                }
            }
		}
	}	
}
