using strange.extensions.mediation.impl;

namespace QuareDor.UI
{
	/// <summary>
	/// The panel of powerup selectors that the arrow button opens and closes. It starts closed.
	/// </summary>
	public class SpecialsSelectorView : View
	{
		protected override void Awake()
		{
			base.Awake();
			gameObject.SetActive(false);
		}

		public void Toggle()
		{
			gameObject.SetActive(!gameObject.activeSelf);
		}
	}
}
