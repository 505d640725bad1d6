namespace QuareDor.Main
{
	/// <summary>
	/// Touches and left-mouse input in one fixed array of touches.
	/// </summary>
	public interface ICustomInput
	{
		CustomTouch[] touch { get; }
		int touchCount { get; }
		CustomTouch GetTouch(int index);
	}
}
