// StrangeIoC replacement (not the library): signals with typed listeners. A command binder adds its own
// listener, which gets the payload as an array.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
	public class BaseSignal
	{
		private readonly List<Delegate> listeners = new List<Delegate>();
		internal readonly List<Action<object[]>> commandListeners = new List<Action<object[]>>();

		protected void Add(Delegate listener)
		{
			listeners.Add(listener);
		}

		protected void Remove(Delegate listener)
		{
			listeners.Remove(listener);
		}

		/// <summary>Listeners in the order they were added, then the bound commands.</summary>
		protected void Send(Action<Delegate> call, object[] payload)
		{
			foreach (Delegate listener in listeners.ToArray())
			{
				call(listener);
			}
			foreach (Action<object[]> command in commandListeners.ToArray())
			{
				command(payload);
			}
		}
	}

	public class Signal : BaseSignal
	{
		public void AddListener(Action listener) { Add(listener); }
		public void RemoveListener(Action listener) { Remove(listener); }
		public void Dispatch() { Send(l => ((Action)l)(), new object[0]); }
	}

	public class Signal<T> : BaseSignal
	{
		public void AddListener(Action<T> listener) { Add(listener); }
		public void RemoveListener(Action<T> listener) { Remove(listener); }
		public void Dispatch(T value) { Send(l => ((Action<T>)l)(value), new object[] { value }); }
	}

	public class Signal<T, U> : BaseSignal
	{
		public void AddListener(Action<T, U> listener) { Add(listener); }
		public void RemoveListener(Action<T, U> listener) { Remove(listener); }
		public void Dispatch(T value1, U value2) { Send(l => ((Action<T, U>)l)(value1, value2), new object[] { value1, value2 }); }
	}
}
