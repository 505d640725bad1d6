// StrangeIoC replacement (not the library): views, mediators, the binder that pairs them, and the list of
// types that the command and mediation bindings both hand back.
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.context.impl;

namespace strange.extensions
{
	/// <summary>The types a binding leads to, in the order added.</summary>
	public class TypeBinding<TBase>
	{
		internal readonly List<Type> types = new List<Type>();

		public TypeBinding<TBase> To<T>() where T : TBase
		{
			types.Add(typeof(T));
			return this;
		}
	}
}

namespace strange.extensions.mediation.impl
{
	public class View : MonoBehaviour
	{
		public bool registeredWithContext { get; set; }

		protected virtual void Awake()
		{
			Context.Register(this);
		}

		protected virtual void Start()
		{
			Context.Register(this);
		}

		protected virtual void OnDestroy()
		{
			Context.Unregister(this);
		}
	}

	public class Mediator : MonoBehaviour
	{
		public virtual void OnRegister()
		{
		}

		public virtual void OnRemove()
		{
		}

		private void OnDestroy()
		{
			OnRemove();
		}
	}

	public class MediationBinder
	{
		private readonly Dictionary<Type, TypeBinding<Mediator>> bindings = new Dictionary<Type, TypeBinding<Mediator>>();

		public TypeBinding<Mediator> Bind<T>() where T : View
		{
			TypeBinding<Mediator> binding = new TypeBinding<Mediator>();
			bindings[typeof(T)] = binding;
			return binding;
		}

		internal IEnumerable<Type> MediatorsOf(Type viewType)
		{
			TypeBinding<Mediator> binding;
			return bindings.TryGetValue(viewType, out binding) ? binding.types : new List<Type>();
		}
	}
}
