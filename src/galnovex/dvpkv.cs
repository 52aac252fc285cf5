namespace galnovex
{
	/// <summary>
	/// Creates bxvus list builders.
	/// </summary>
	internal static class dvpkv
	{
		/// <summary>
		/// A growable builder on pooled buffers, with room for capacity items before it grows.
		/// </summary>
		public static bxvus<T, pwoes<T>> vlhbb<T>(int capacity)
		{
			if (capacity < 0)
			{
				throw new System.ArgumentOutOfRangeException("capacity");
			}
			return new bxvus<T, pwoes<T>>(capacity);
		}

		/// <summary>
		/// A growable builder on pooled buffers, with room for capacity items before it grows.
		/// </summary>
		public static bxvus<T, pwoes<T>> viiwn<T>(int capacity)
		{
			return vlhbb<T>(capacity);
		}

		/// <summary>
		/// A builder that writes into the whole of array, from index 0, and cannot grow.
		/// </summary>
		public static bxvus<T, nmbwx<T>> isrrz<T>(T[] array)
		{
			if (array == null)
			{
				throw new System.ArgumentNullException("array");
			}
			return new bxvus<T, nmbwx<T>>(array, 0, array.Length);
		}

		/// <summary>
		/// A builder that writes into the given region of an array and cannot grow.
		/// </summary>
		public static bxvus<T, nmbwx<T>> nuoke<T>(System.ArraySegment<T> segment)
		{
			if (segment.Array == null)
			{
				throw new System.ArgumentNullException("segment");
			}
			return new bxvus<T, nmbwx<T>>(segment.Array, segment.Offset, segment.Count);
		}
	}
}
