using System.Collections.Generic;

namespace QuareDor
{
	/// <summary>
	/// A world's levels are files in Resources/worlds/folder.
	/// </summary>
	public class World
	{
		public string name;
		public string folder;
		public List<Level> levels;

		public World(string name, string folder, List<Level> levels)
		{
			this.name = name;
			this.folder = folder;
			this.levels = levels;
		}
	}
}
