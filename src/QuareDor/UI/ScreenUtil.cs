using UnityEngine;

namespace QuareDor.UI
{
	public class ScreenUtil : IScreenUtil
	{
		[Inject(QuareDorElement.GAME_CAMERA)]
		public Camera gameCamera { get; set; }

		/// <summary>
		/// A GUI rect from fractions of the screen. Example: (0.85, 0, 0.15, 0.1) on 1280x800 gives
		/// x 1088, width 192, height 80.
		/// </summary>
		public Rect GetScreenRect(float x, float y, float width, float height)
		{
			return new Rect(x * Screen.width, y * Screen.height, width * Screen.width, height * Screen.height);
		}

		/// <summary>
		/// The world point of a screen corner on the game camera's near plane.
		/// </summary>
		public Vector3 GetAnchorPosition(ScreenAnchor horizontal, ScreenAnchor vertical)
		{
			Vector3 viewport = new Vector3(horizontal == ScreenAnchor.RIGHT ? 1 : 0, vertical == ScreenAnchor.TOP ? 1 : 0, gameCamera.nearClipPlane);
			return gameCamera.ViewportToWorldPoint(viewport);
		}
	}
}
