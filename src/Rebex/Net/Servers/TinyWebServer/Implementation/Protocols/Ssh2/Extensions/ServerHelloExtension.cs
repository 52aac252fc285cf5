/*
 * Holds a key share extension carrying a list of key share entries, built either from given
 * entries or by parsing raw extension bytes. Parsing reads a two-byte data length, then a two-byte
 * list length and the entries, and rejects any bytes left over. Writing is split in two steps:
 * GetDataLength computes and caches both lengths, and SerializeData writes those cached values, so
 * GetDataLength must run first for the current entries.
 */
using System;

namespace Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions
{
	internal class ServerHelloExtension : Ssh2Extension, IEquatable<ServerHelloExtension>
	{
		/// <summary>
		/// Both length fields are filled only by GetDataLength and read only by SerializeData.
		/// </summary>
		private ushort _length;
		private int _keyShareEntriesLength;

		#region Constructors

		public ServerHelloExtension(galnovex.ajaat<galnovex.shhxp> publicKeys, ExtensionDirection extensionDirection)
			: base(ExtensionType.KeyShare, extensionDirection)
		{
			KeyShareEntries = publicKeys;
		}

		public ServerHelloExtension(galnovex.twqcv<byte> data, ExtensionDirection extensionDirection)
			: base(ExtensionType.KeyShare, data, extensionDirection)
		{
			DeserializeData();
		}

		#endregion

		#region Properties

		public galnovex.ajaat<galnovex.shhxp> KeyShareEntries { get; private set; }

		#endregion

		#region Private methods

		private void DeserializeData()
		{
			using (BigEndianDataReader reader = BufferPool.BigEndianDataReader.ReadFrom(_rawData))
			{
				// The leading data length must be at least 2, room for the list length. Its exact
				// value is not compared with what follows; the final check rejects any bytes left
				// unread.
				if (reader.ReadUInt16() < 2)
				{
					throw new ProtocolException("Invalid raw (byte[]) data for extension.");
				}
				KeyShareEntries = (galnovex.ajaat<galnovex.shhxp>)DeserializeKeyShareEntries(reader);
				if (!SerializationHelper.AllBytesAreRead(reader))
				{
					throw new ProtocolException("Invalid raw (byte[]) data for extension.");
				}
			}
		}

		#endregion

		#region Equality members

		public bool Equals(ServerHelloExtension other)
		{
			return KeyShareEntries.Equals(other.KeyShareEntries);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			return obj is ServerHelloExtension && Equals((ServerHelloExtension)obj);
		}

		public override int GetHashCode()
		{
			return KeyShareEntries.GetHashCode();
		}

		#endregion

		protected override ushort GetDataLength()
		{
			_keyShareEntriesLength = 0;
			foreach (galnovex.shhxp entry in KeyShareEntries)
			{
				_keyShareEntriesLength += entry.GetSerializedLength();
			}

			// Example: entries with 32-byte and 65-byte exchange values take 36 + 69 = 105 bytes,
			// so _length becomes 107.
			_length = (ushort)(_keyShareEntriesLength + 2); // 2 B is byte length of KeyShareEntries list 

			return _length;
		}

		protected override void SerializeData(BigEndianDataWriter writer)
		{
			writer.Write(_length);
			writer.Write((ushort)_keyShareEntriesLength);
			foreach (galnovex.shhxp entry in KeyShareEntries)
			{
				entry.Serialize(writer);
			}
		}

		private static galnovex.twqcv<galnovex.shhxp> DeserializeKeyShareEntries(BigEndianDataReader reader)
		{
			ushort byteLength = reader.ReadUInt16();
			// A zero list length yields an empty collection rather than an error, so an extension
			// with no entries still parses.
			if (byteLength == 0)
			{
				return galnovex.twqcv<galnovex.shhxp>.nmkwy;
			}
			// ReadList consumes byteLength bytes of entries through DeserializeAndAdvance, and
			// each entry checks its own length.
			return SerializationHelper.ReadList(reader, galnovex.shhxp.DeserializeAndAdvance, byteLength);
		}
	}
}
