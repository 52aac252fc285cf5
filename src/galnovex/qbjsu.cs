namespace galnovex
{
	/// <summary>
	/// A pool of arrays to rent and give back, backed by System.Buffers.ArrayPool.
	/// </summary>
	internal sealed class qbjsu<T>
	{
		/// <summary>
		/// The shared pool.
		/// </summary>
		public static readonly qbjsu<T> lsrtl = new qbjsu<T>(System.Buffers.ArrayPool<T>.Shared);

		private readonly System.Buffers.ArrayPool<T> pool;

		private qbjsu(System.Buffers.ArrayPool<T> pool)
		{
			this.pool = pool;
		}

		/// <summary>
		/// A new pool for arrays of at most maxArrayLength items, keeping at most
		/// maxArraysPerBucket arrays of each size.
		/// </summary>
		public static qbjsu<T> zvodg(int maxArrayLength, int maxArraysPerBucket)
		{
			return new qbjsu<T>(System.Buffers.ArrayPool<T>.Create(maxArrayLength, maxArraysPerBucket));
		}

		/// <summary>
		/// Rents an array of at least minimumLength items (it may be longer).
		/// </summary>
		public T[] drslp(int minimumLength)
		{
			return pool.Rent(minimumLength);
		}

		/// <summary>
		/// Gives a rented array back, clearing it first when clearArray is true.
		/// </summary>
		public void ktqav(T[] array, bool clearArray)
		{
			pool.Return(array, clearArray);
		}
	}
}
