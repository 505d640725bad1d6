using strange.extensions.mediation.impl;

namespace QuareDor.Game
{
	/// <summary>
	/// An enemy's stats, set by CreateCharacterCommand from the level file.
	/// </summary>
	public class AIMovementView : View
	{
		public int HP;
		public int Power;
		public float Speed;
	}
}
