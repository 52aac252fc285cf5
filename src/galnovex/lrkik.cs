using System;
using System.Threading;

namespace galnovex
{
	/// <summary>
	/// A lease on a value: disposing it hands the value to the release callback once.
	/// </summary>
	internal sealed class lrkik<T> : IDisposable
	{
		private readonly T value;
		private Action<T> release;

		public lrkik(T value, Action<T> release)
		{
			this.value = value;
			this.release = release;
		}

		/// <summary>
		/// The leased value.
		/// </summary>
		public T Value
		{
			get { return this.value; }
		}

		public void Dispose()
		{
			Action<T> r = Interlocked.Exchange(ref this.release, null);
			if (r != null)
			{
				r(this.value);
			}
		}
	}
}
