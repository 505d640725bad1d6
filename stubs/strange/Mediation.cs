// StrangeIoC replacement (not the library): views, mediators and the binder that pairs them.
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.context.impl;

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

	public class MediationBinding
	{
		internal readonly List<Type> mediators = new List<Type>();

		public MediationBinding To<T>() where T : Mediator
		{
			mediators.Add(typeof(T));
			return this;
		}
	}

	public class MediationBinder
	{
		private readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();

		public MediationBinding Bind<T>() where T : View
		{
			MediationBinding binding = new MediationBinding();
			bindings[typeof(T)] = binding;
			return binding;
		}

		internal IEnumerable<Type> MediatorsOf(Type viewType)
		{
			MediationBinding binding;
			return bindings.TryGetValue(viewType, out binding) ? binding.mediators : new List<Type>();
		}
	}
}
