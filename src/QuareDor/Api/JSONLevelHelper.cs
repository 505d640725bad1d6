namespace QuareDor.Api {
	using System;
	using System.Collections.Generic;
	using Jalvivio.Security;
	using UnityEngine;

	/// <summary>
	/// Reads level files: encrypted JSON in Resources with a background and fields, each field at
	/// (x, 0, z) holding items of a category, a type and their HP, Power and Speed.
	/// </summary>
	public static class JSONLevelHelper {

		public static LevelObjectCategory GetCategory(string category) {
			return (LevelObjectCategory)Enum.Parse(typeof(LevelObjectCategory), category);
		}

		/// <summary>
		/// Fills the level data with the background and the items of the level at the Resources path.
		/// </summary>
		public static void Load(string path, ILevelData levelData) {
			TextAsset text = Resources.Load(path) as TextAsset;
			JSONNode level = JSONNode.Parse(new AnoCrypt().Decrypt(text.text));
			List<LevelObject> levelObjects = new List<LevelObject>();
			foreach (JSONNode field in level["fields"].AsArray) {
				foreach (JSONNode item in field["items"].AsArray) {
					LevelObject levelObject = new LevelObject();
					levelObject.category = GetCategory(item["category"]);
					levelObject.objectName = item["type"];
					levelObject.position = new Vector3(field["x"].AsFloat, 0, field["z"].AsFloat);
					levelObject.HP = item["HP"].AsInt;
					levelObject.Power = item["Power"].AsInt;
					levelObject.Speed = item["Speed"].AsFloat;
					levelObjects.Add(levelObject);
				}
			}
			levelData.backgroundObject = level["background"];
			levelData.levelObjects = levelObjects;
		}
	}
}
