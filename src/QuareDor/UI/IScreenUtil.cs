/*
 * Screen layout helpers: GUI rects from screen fractions, and world points of screen corners.
 */
using UnityEngine;

namespace QuareDor.UI
{
	public interface IScreenUtil
	{
		Rect GetScreenRect(float x, float y, float width, float height);
		Vector3 GetAnchorPosition(ScreenAnchor horizontal, ScreenAnchor vertical);
	}
}
