using System.Collections.Concurrent;

namespace Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions
{
	/// <summary>
	/// Pools of reusable readers.
	/// </summary>
	internal static class BufferPool
	{
		/// <summary>
		/// Pool of big-endian readers; a reader goes back here when disposed.
		/// </summary>
		internal static class BigEndianDataReader
		{
			private const int Capacity = 32;
			private static readonly ConcurrentBag<Extensions.BigEndianDataReader> _readers = new ConcurrentBag<Extensions.BigEndianDataReader>();

			/// <summary>
			/// Rents a reader positioned at the start of the given data.
			/// </summary>
			public static Extensions.BigEndianDataReader ReadFrom(galnovex.twqcv<byte> data)
			{
				Extensions.BigEndianDataReader reader;
				if (!_readers.TryTake(out reader))
				{
					reader = new Extensions.BigEndianDataReader();
				}
				reader.Reset(data);
				return reader;
			}

			internal static void Return(Extensions.BigEndianDataReader reader)
			{
				if (_readers.Count < Capacity)
				{
					_readers.Add(reader);
				}
			}
		}
	}
}
