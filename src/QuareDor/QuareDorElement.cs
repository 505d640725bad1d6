namespace QuareDor
{
	/// <summary>
	/// Names of the named bindings the contexts share.
	/// </summary>
	public enum QuareDorElement
	{
		GAME_CAMERA
	}
}
