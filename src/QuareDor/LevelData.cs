/*
 * Stores the loaded level's background name and objects, starting with an empty object list.
 */
using System.Collections.Generic;
using QuareDor.Api;

namespace QuareDor
{
	public class LevelData : ILevelData
	{
		public string backgroundObject { get; set; }

		public List<LevelObject> levelObjects { get; set; }

		public LevelData()
		{
			levelObjects = new List<LevelObject>();
		}
	}
}
