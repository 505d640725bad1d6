// Localization replacement (not SmartLocalization): one data file a language, Resources/Localization/
// <code>.txt, with a "key=value" line a text. A texture is a blank placeholder named "<code>/<key>".
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
	public class LanguageManager
	{
		private static LanguageManager instance;
		private readonly Dictionary<string, string> texts = new Dictionary<string, string>();
		private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		/// <summary>English until another language is asked for.</summary>
		public static LanguageManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new LanguageManager();
					instance.ChangeLanguage("en");
				}
				return instance;
			}
		}

		public string LoadedLanguage { get; private set; }

		public void ChangeLanguage(string languageCode)
		{
			TextAsset data = Resources.Load("Localization/" + languageCode) as TextAsset;
			LoadedLanguage = languageCode;
			texts.Clear();
			foreach (string line in data.text.Split('\n'))
			{
				int split = line.IndexOf('=');
				if (split > 0)
				{
					texts[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
				}
			}
		}

		public string GetTextValue(string key)
		{
			string text;
			return texts.TryGetValue(key, out text) ? text : null;
		}

		public Texture GetTexture(string key)
		{
			string name = LoadedLanguage + "/" + key;
			Texture texture;
			if (!textures.TryGetValue(name, out texture))
			{
				texture = new Texture2D(1, 1) { name = name };
				textures[name] = texture;
			}
			return texture;
		}
	}
}
