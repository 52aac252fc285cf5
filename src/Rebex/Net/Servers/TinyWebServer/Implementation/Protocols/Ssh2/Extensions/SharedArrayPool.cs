using System.Buffers;

namespace Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions
{
	/// <summary>
	/// Process-wide pool of arrays, backed by the shared ArrayPool.
	/// </summary>
	internal sealed class SharedArrayPool<T>
	{
		public static readonly SharedArrayPool<T> Instance = new SharedArrayPool<T>();

		private SharedArrayPool()
		{
		}

		/// <summary>
		/// Rents an array of at least minimumLength items.
		/// </summary>
		public T[] Rent(int minimumLength)
		{
			return ArrayPool<T>.Shared.Rent(minimumLength);
		}

		/// <summary>
		/// Returns a rented array, clearing it first when clearArray is true.
		/// </summary>
		public void Return(T[] array, bool clearArray)
		{
			ArrayPool<T>.Shared.Return(array, clearArray);
		}
	}
}
