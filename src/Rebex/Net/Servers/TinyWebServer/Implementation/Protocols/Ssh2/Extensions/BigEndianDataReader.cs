using System;

namespace Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions
{
	/// <summary>
	/// Reads big-endian (network order) integers and byte ranges from an array view. Reading past
	/// the end throws ProtocolException. Disposing returns the reader to BufferPool.
	/// </summary>
	internal class BigEndianDataReader : IDisposable
	{
		private galnovex.twqcv<byte> _data;
		private int _position;

		internal void Reset(galnovex.twqcv<byte> data)
		{
			_data = data;
			_position = 0;
		}

		/// <summary>
		/// Bytes left unread.
		/// </summary>
		public int Remaining => _data.Count - _position;

		private int Take(int count)
		{
			if (count < 0 || count > Remaining)
			{
				throw new ProtocolException("Unexpected end of data.");
			}
			int index = _data.yuhze + _position;
			_position += count;
			return index;
		}

		public byte ReadByte()
		{
			return _data.yqnzg[Take(1)];
		}

		public ushort ReadUInt16()
		{
			int i = Take(2);
			byte[] a = _data.yqnzg;
			return (ushort)(a[i] << 8 | a[i + 1]);
		}

		public uint ReadUInt32()
		{
			int i = Take(4);
			byte[] a = _data.yqnzg;
			return (uint)a[i] << 24 | (uint)a[i + 1] << 16 | (uint)a[i + 2] << 8 | a[i + 3];
		}

		/// <summary>
		/// Returns a view of the next count bytes of the underlying array, without copying.
		/// </summary>
		public galnovex.twqcv<byte> ReadBytes(int count)
		{
			int i = Take(count);
			return new galnovex.twqcv<byte>(_data.yqnzg, i, count);
		}

		public void Skip(int count)
		{
			Take(count);
		}

		public void Dispose()
		{
			_data = default(galnovex.twqcv<byte>);
			_position = 0;
			BufferPool.BigEndianDataReader.Return(this);
		}
	}
}
