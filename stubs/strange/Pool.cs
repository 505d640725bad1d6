// StrangeIoC replacement (not the library): a pool that hands out returned instances before making new ones.
using System;
using System.Collections.Generic;

namespace strange.extensions.pool.api
{
	public interface IPool<T>
	{
		T GetInstance();
		void ReturnInstance(T value);
	}
}

namespace strange.extensions.pool.impl
{
	using strange.extensions.pool.api;

	public class Pool<T> : IPool<T>
	{
		private readonly Func<T> create;
		private readonly Stack<T> available = new Stack<T>();

		public Pool(Func<T> create)
		{
			this.create = create;
		}

		public T GetInstance()
		{
			return available.Count > 0 ? available.Pop() : create();
		}

		/// <summary>An instance already waiting in the pool is not added twice.</summary>
		public void ReturnInstance(T value)
		{
			if (!available.Contains(value))
			{
				available.Push(value);
			}
		}
	}
}
