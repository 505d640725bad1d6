using System.Collections.Generic;
using QuareDor.Api;

namespace QuareDor
{
	/// <summary>
	/// The level read from its file: the background prefab's name and every object on its fields.
	/// </summary>
	public interface ILevelData
	{
		string backgroundObject { get; set; }
		List<LevelObject> levelObjects { get; set; }
	}
}
