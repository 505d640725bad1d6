namespace QuareDor
{
	/// <summary>
	/// The player's movement input of this frame as GameInputEvent flags.
	/// </summary>
	public interface IInput
	{
		int GetInput();
	}
}
