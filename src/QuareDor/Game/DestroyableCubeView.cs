using strange.extensions.mediation.impl;

namespace QuareDor.Game
{
	/// <summary>
	/// A destroyable wall; HP comes from the level file.
	/// </summary>
	public class DestroyableCubeView : View
	{
		public int HP;
	}
}
