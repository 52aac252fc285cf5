using System;
using System.Threading;

namespace galnovex
{
	/// <summary>Sets the value of a <see cref="ThreadLocal{T}"/> and resets it to the default value when disposed.</summary>
	/// <typeparam name="T">Type of the value.</typeparam>
	internal struct ThreadLocalScope<T> : IDisposable
	{
		private readonly ThreadLocal<T> threadLocal;
		/// <summary>
		/// Sets the value on the current thread, so Dispose must run on that same thread to reset
		/// it.
		/// </summary>
		public ThreadLocalScope(T value, ThreadLocal<T> threadLocal) {
			this.threadLocal = threadLocal;
			threadLocal.Value = value;
		}

		void IDisposable.Dispose() {
			// Restores default(T), not whatever value was there before the scope.
			this.threadLocal.Value = default(T);
		}
	}
}
