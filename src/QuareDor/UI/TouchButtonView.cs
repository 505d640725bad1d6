using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace QuareDor.UI
{
	/// <summary>
	/// An on-screen button. A press that ends dispatches pressedSignal; a panel button (type 2) opens or
	/// closes its panel, and a selector (type 1 with a button) makes its button the one to use. A tap or
	/// click on its collider presses it while it is enabled.
	/// </summary>
	public class TouchButtonView : View
	{
		public Signal pressedSignal = new Signal();

		private int type;
		private Component target;
		private bool pressed;

		public void SetupButton(int type, Component target = null)
		{
			this.type = type;
			this.target = target;
		}

		public void PressBegan()
		{
			pressed = true;
		}

		public void PressEnded()
		{
			if (!pressed)
			{
				return;
			}
			pressed = false;
			if (type == 2)
			{
				((SpecialsSelectorView)target).Toggle();
			}
			else if (target != null)
			{
				selectButtonAsActive((TouchButtonView)target);
			}
			pressedSignal.Dispatch();
		}

		private void OnMouseDown()
		{
			if (enabled)
			{
				PressBegan();
			}
		}

		private void OnMouseUp()
		{
			PressEnded();
		}

		public void selectButtonAsActive(TouchButtonView button)
		{
			button.gameObject.SetActive(true);
			button.enabled = true;
		}
	}
}
