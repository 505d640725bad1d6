/*
 * Tells whether a character is the player or an NPC.
 */
namespace QuareDor.Game
{
	public enum AiType
	{
		PLAYER,
		NPC
	}
}
