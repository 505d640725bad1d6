/*
 * Pairs a level's shown name with its file in the world's folder.
 */
namespace QuareDor
{
	public class Level
	{
		public string name;
		public string file;

		public Level(string name, string file)
		{
			this.name = name;
			this.file = file;
		}
	}
}
