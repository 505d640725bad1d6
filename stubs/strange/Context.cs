// StrangeIoC replacement (not the library): contexts, their views and mediators. A view registers with
// the context of the nearest ContextView at or above it, else with the first context; one that wakes
// before its context exists is registered when that context starts.
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.context.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.impl;

namespace strange.extensions.context.api
{
	public enum ContextKeys
	{
		CONTEXT_VIEW
	}

	[Flags]
	public enum ContextStartupFlags
	{
		AUTOMATIC = 0
	}
}

namespace strange.extensions.context.impl
{
	public class ContextView : MonoBehaviour
	{
		public Context context { get; set; }

		/// <summary>The context lets go of its command listeners and mediators.</summary>
		protected virtual void OnDestroy()
		{
			if (context != null)
			{
				context.OnRemove();
			}
		}
	}

	public class Context
	{
		public static Context firstContext;
		private static readonly List<View> waiting = new List<View>();
		private readonly List<Mediator> mediators = new List<Mediator>();

		public object contextView { get; private set; }
		public InjectionBinder injectionBinder { get; private set; }
		public CommandBinder commandBinder { get; private set; }
		public MediationBinder mediationBinder { get; private set; }

		public Context(MonoBehaviour view) : this(view, ContextStartupFlags.AUTOMATIC)
		{
		}

		/// <summary>
		/// Binds the context view under ContextKeys.CONTEXT_VIEW, maps the bindings, registers the views
		/// that wait for this context, then launches.
		/// </summary>
		public Context(MonoBehaviour view, ContextStartupFlags flags)
		{
			if (firstContext == null)
			{
				firstContext = this;
			}
			((ContextView)view).context = this;
			contextView = view.gameObject;
			injectionBinder = new InjectionBinder();
			commandBinder = new CommandBinder(this);
			mediationBinder = new MediationBinder();
			injectionBinder.Bind<GameObject>().ToValue(contextView).ToName(ContextKeys.CONTEXT_VIEW);
			mapBindings();
			postBindings();
			foreach (View waitingView in waiting.ToArray())
			{
				Register(waitingView);
			}
			Launch();
		}

		protected virtual void mapBindings()
		{
		}

		protected virtual void postBindings()
		{
		}

		public virtual void Launch()
		{
		}

		internal static void Register(View view)
		{
			if (!view || view.registeredWithContext)
			{
				return;
			}
			Context context = firstContext;
			for (Transform t = view.transform; t != null; t = t.parent)
			{
				ContextView contextView = t.GetComponent<ContextView>();
				if (contextView != null)
				{
					context = contextView.context;
					break;
				}
			}
			if (context == null)
			{
				if (!waiting.Contains(view))
				{
					waiting.Add(view);
				}
				return;
			}
			waiting.Remove(view);
			context.Add(view);
		}

		internal static void Unregister(View view)
		{
			waiting.Remove(view);
		}

		/// <summary>The view is injected; each mediator bound to its type is added beside it, injected with it, and registered.</summary>
		private void Add(View view)
		{
			view.registeredWithContext = true;
			injectionBinder.Inject(view, null);
			foreach (Type type in mediationBinder.MediatorsOf(view.GetType()))
			{
				Mediator mediator = (Mediator)view.gameObject.AddComponent(type);
				mediators.Add(mediator);
				injectionBinder.Inject(mediator, new object[] { view });
				mediator.OnRegister();
			}
		}

		/// <summary>The first context takes the shared bindings and the waiting views with it.</summary>
		internal void OnRemove()
		{
			commandBinder.Release();
			foreach (Mediator mediator in mediators)
			{
				UnityEngine.Object.Destroy(mediator);
			}
			mediators.Clear();
			if (firstContext == this)
			{
				firstContext = null;
				InjectionBinder.crossContext.Clear();
				waiting.Clear();
			}
		}
	}
}
