// StrangeIoC replacement (not the library): commands bound to signals. The signal is the one the
// context's injection binder gives (bound as a singleton here if nothing binds it yet), so a
// cross-context signal runs the commands wherever it is dispatched.
using System;
using System.Collections.Generic;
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

	public class CommandBinding
	{
		internal readonly List<Type> commands = new List<Type>();

		/// <summary>Adds a command; they run in the order added.</summary>
		public CommandBinding To<T>() where T : Command
		{
			commands.Add(typeof(T));
			return this;
		}
	}

	public class CommandBinder
	{
		private readonly Context context;
		private readonly List<KeyValuePair<BaseSignal, Action<object[]>>> listeners = new List<KeyValuePair<BaseSignal, Action<object[]>>>();

		public CommandBinder(Context context)
		{
			this.context = context;
		}

		public CommandBinding Bind<T>() where T : BaseSignal
		{
			if (context.injectionBinder.Find(typeof(T), null) == null)
			{
				context.injectionBinder.Bind<T>().ToSingleton();
			}
			BaseSignal signal = context.injectionBinder.GetInstance<T>();
			CommandBinding binding = new CommandBinding();
			Action<object[]> run = payload => Run(binding, payload);
			signal.commandListeners.Add(run);
			listeners.Add(new KeyValuePair<BaseSignal, Action<object[]>>(signal, run));
			return binding;
		}

		/// <summary>Each command is new, injected with the payload values by type, then executed.</summary>
		private void Run(CommandBinding binding, object[] payload)
		{
			foreach (Type type in binding.commands)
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
