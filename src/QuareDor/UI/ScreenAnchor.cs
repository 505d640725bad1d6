/*
 * Edges of a screen corner; ScreenUtil maps RIGHT or TOP to 1 and any other value to 0.
 */
namespace QuareDor.UI
{
	public enum ScreenAnchor
	{
		LEFT,
		RIGHT,
		TOP,
		BOTTOM
	}
}
