using System.Buffers;

namespace galnovex
{
	/// <summary>
	/// A shared pool of arrays: drslp rents an array of at least the given length, ktqav returns
	/// it, cleared first when asked.
	/// </summary>
	internal sealed class qbjsu<T>
	{
		/// <summary>
		/// The shared pool.
		/// </summary>
		public static readonly qbjsu<T> lsrtl = new qbjsu<T>();

		private qbjsu()
		{
		}

		public T[] drslp(int minimumLength)
		{
			return ArrayPool<T>.Shared.Rent(minimumLength);
		}

		public void ktqav(T[] array, bool clearArray)
		{
			ArrayPool<T>.Shared.Return(array, clearArray);
		}
	}
}
