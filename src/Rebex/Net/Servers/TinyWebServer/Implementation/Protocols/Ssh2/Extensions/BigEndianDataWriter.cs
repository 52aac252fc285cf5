using System;
using System.IO;

namespace Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions
{
	/// <summary>
	/// Writes big-endian (network order) integers to a stream.
	/// </summary>
	internal class BigEndianDataWriter
	{
		private readonly Stream _stream;

		public BigEndianDataWriter(Stream stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException(nameof(stream));
			}
			_stream = stream;
		}

		public void Write(ushort value)
		{
			_stream.WriteByte((byte)(value >> 8));
			_stream.WriteByte((byte)value);
		}
	}
}
