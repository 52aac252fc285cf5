using System;
using System.Collections.Generic;

namespace Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions
{
	/// <summary>
	/// Helpers shared by extension parsers.
	/// </summary>
	internal static class SerializationHelper
	{
		/// <summary>
		/// True when the reader has no bytes left, so no trailing data followed the parsed value.
		/// </summary>
		public static bool AllBytesAreRead(BigEndianDataReader reader)
		{
			return reader.Remaining == 0;
		}
	
		/// <summary>
		/// Reads count items, each with the given item reader.
		/// </summary>
		public static galnovex.twqcv<T> ReadItems<T>(BigEndianDataReader reader, Func<BigEndianDataReader, T> itemReader, int count)
		{
			T[] items = new T[count];
			for (int i = 0; i < count; i++)
			{
				items[i] = itemReader(reader);
			}
			return new galnovex.twqcv<T>(items);
		}

		/// <summary>
		/// Reads items with the given item reader until exactly byteLength bytes are used. An item
		/// that runs past that length throws ProtocolException.
		/// </summary>
		public static galnovex.twqcv<T> ReadList<T>(BigEndianDataReader reader, Func<BigEndianDataReader, T> itemReader, int byteLength)
		{
			if (byteLength > reader.Remaining)
			{
				throw new ProtocolException("Invalid raw (byte[]) data for extension.");
			}
			int end = reader.Remaining - byteLength;
			List<T> items = new List<T>();
			while (reader.Remaining > end)
			{
				items.Add(itemReader(reader));
			}
			if (reader.Remaining != end)
			{
				throw new ProtocolException("Invalid raw (byte[]) data for extension.");
			}
			return new galnovex.twqcv<T>(items.ToArray());
		}
	}
}
