// StrangeIoC replacement (not the library): property injection by type and name, singletons, values,
// and bindings one context shares with every other (CrossContext).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

/// <summary>Marks a property to fill from the injection binder, by type and, if given, by name.</summary>
[AttributeUsage(AttributeTargets.Property)]
public class Inject : Attribute
{
	public readonly object name;

	public Inject()
	{
	}

	public Inject(object name)
	{
		this.name = name;
	}
}

/// <summary>Marks a method to call once the properties are injected.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class PostConstruct : Attribute
{
}

namespace strange.extensions.injector.impl
{
	public class InjectionException : Exception
	{
		public InjectionException(string message) : base(message)
		{
		}
	}

	public class InjectionBinding
	{
		private readonly InjectionBinder binder;
		internal readonly Type type;
		internal object name;
		private Type concrete;
		private object value;
		private bool singleton;

		internal InjectionBinding(InjectionBinder binder, Type type)
		{
			this.binder = binder;
			this.type = type;
		}

		public InjectionBinding To<T>()
		{
			concrete = typeof(T);
			return this;
		}

		public InjectionBinding ToSingleton()
		{
			singleton = true;
			return this;
		}

		public InjectionBinding ToValue(object value)
		{
			this.value = value;
			return this;
		}

		public InjectionBinding ToName(object name)
		{
			this.name = name;
			return this;
		}

		/// <summary>Every context's binder finds this binding after its own.</summary>
		public InjectionBinding CrossContext()
		{
			InjectionBinder.crossContext.Add(this);
			return this;
		}

		/// <summary>A new instance each time unless a value or singleton; made and injected by the binder that bound it.</summary>
		internal object GetInstance()
		{
			if (value != null)
			{
				return value;
			}
			object instance = Activator.CreateInstance(concrete ?? type);
			if (singleton)
			{
				value = instance;
			}
			binder.Inject(instance, null);
			return instance;
		}
	}

	public class InjectionBinder
	{
		internal static readonly List<InjectionBinding> crossContext = new List<InjectionBinding>();
		private readonly List<InjectionBinding> bindings = new List<InjectionBinding>();

		public InjectionBinding Bind<T>()
		{
			return Bind(typeof(T));
		}

		public InjectionBinding Bind(Type type)
		{
			InjectionBinding binding = new InjectionBinding(this, type);
			bindings.Add(binding);
			return binding;
		}

		public T GetInstance<T>()
		{
			return (T)GetInstance(typeof(T), null);
		}

		public object GetInstance(Type type, object name)
		{
			InjectionBinding binding = Find(type, name);
			if (binding == null)
			{
				throw new InjectionException("No binding for " + type.Name + (name == null ? string.Empty : " named " + name));
			}
			return binding.GetInstance();
		}

		internal InjectionBinding Find(Type type, object name)
		{
			Func<InjectionBinding, bool> match = b => b.type == type && Equals(b.name, name);
			return bindings.LastOrDefault(match) ?? crossContext.LastOrDefault(match);
		}

		/// <summary>
		/// Fills every [Inject] property: an unnamed one from the payload when a payload value has its
		/// type, else from the bindings; then calls the [PostConstruct] methods.
		/// </summary>
		public void Inject(object target, object[] payload)
		{
			foreach (PropertyInfo property in target.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
			{
				Inject attribute = property.GetCustomAttribute<Inject>();
				if (attribute == null)
				{
					continue;
				}
				object value = null;
				if (payload != null && attribute.name == null)
				{
					value = payload.FirstOrDefault(p => property.PropertyType.IsInstanceOfType(p));
				}
				property.SetValue(target, value ?? GetInstance(property.PropertyType, attribute.name));
			}
			foreach (MethodInfo method in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (method.GetCustomAttribute<PostConstruct>() != null)
				{
					method.Invoke(target, null);
				}
			}
		}
	}
}
