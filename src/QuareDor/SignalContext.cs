using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;

namespace QuareDor
{
	/// <summary>
	/// Base of the game's contexts. Launch dispatches the context's StartSignal, so the command bound to
	/// it starts the context's work.
	/// </summary>
	public class SignalContext : Context
	{
		public SignalContext(MonoBehaviour view) : base(view)
		{
		}

		public SignalContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
		{
		}

		public override void Launch()
		{
			injectionBinder.GetInstance<StartSignal>().Dispatch();
		}
	}
}
