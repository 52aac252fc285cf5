/*
 * Writes single bytes and 32- and 16-bit unsigned integers to a stream, most significant byte
 * first, one WriteByte call per byte.
 */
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
			// Checking for null here lets every Write use the stream without further checks.
			if (stream == null)
			{
				throw new ArgumentNullException(nameof(stream));
			}
			_stream = stream;
		}

		/// <summary>
		/// The stream written to.
		/// </summary>
		internal Stream BaseStream => _stream;

		public void Write(byte value)
		{
			_stream.WriteByte(value);
		}

		public void Write(uint value)
		{
			// The shifts take bytes from high to low, so 0x01020304 is written as 01 02 03 04;
			// each cast keeps only the low eight bits.
			_stream.WriteByte((byte)(value >> 24));
			_stream.WriteByte((byte)(value >> 16));
			_stream.WriteByte((byte)(value >> 8));
			_stream.WriteByte((byte)value);
		}

		public void Write(ushort value)
		{
			_stream.WriteByte((byte)(value >> 8));
			_stream.WriteByte((byte)value);
		}
	}
}
