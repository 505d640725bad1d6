using UnityEngine;

namespace Jalvivio.UI {
	/// <summary>
	/// The click effect a scene puts on a menu button.
	/// </summary>
	public class ButtonEffect_clickable : MonoBehaviour {
	}
}
