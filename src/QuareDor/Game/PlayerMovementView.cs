using strange.extensions.mediation.impl;

namespace QuareDor.Game
{
	/// <summary>
	/// Marks the player character; CreateCharacterCommand adds it.
	/// </summary>
	public class PlayerMovementView : View
	{
	}
}
