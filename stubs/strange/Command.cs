// StrangeIoC replacement (not the library): commands bound to signals. The signal is the one the
// context's injection binder gives (bound as a singleton here if nothing binds it yet), so a
// cross-context signal runs the commands wherever it is dispatched.
using System;
using System.Collections.Generic;
using strange.extensions;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;

namespace strange.extensions.command.impl
{
	public class Command
	{
		public virtual void Execute()
		{
		}
	}
}

namespace strange.extensions.command.api
{
	using strange.extensions.command.impl;

	public class CommandBinder
	{
		private readonly Context context;
		private readonly List<KeyValuePair<BaseSignal, Action<object[]>>> listeners = new List<KeyValuePair<BaseSignal, Action<object[]>>>();

		public CommandBinder(Context context)
		{
			this.context = context;
		}

		public TypeBinding<Command> Bind<T>() where T : BaseSignal
		{
			if (context.injectionBinder.Find(typeof(T), null) == null)
			{
				context.injectionBinder.Bind<T>().ToSingleton();
			}
			BaseSignal signal = context.injectionBinder.GetInstance<T>();
			TypeBinding<Command> binding = new TypeBinding<Command>();
			Action<object[]> run = payload => Run(binding, payload);
			signal.commandListeners.Add(run);
			listeners.Add(new KeyValuePair<BaseSignal, Action<object[]>>(signal, run));
			return binding;
		}

		/// <summary>The commands run in the order bound; each is new, injected with the payload values by type, then executed.</summary>
		private void Run(TypeBinding<Command> binding, object[] payload)
		{
			foreach (Type type in binding.types)
			{
				Command command = (Command)Activator.CreateInstance(type);
				context.injectionBinder.Inject(command, payload);
				command.Execute();
			}
		}

		internal void Release()
		{
			foreach (KeyValuePair<BaseSignal, Action<object[]>> listener in listeners)
			{
				listener.Key.commandListeners.Remove(listener.Value);
			}
			listeners.Clear();
		}
	}
}
