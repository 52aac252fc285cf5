/*
 * Wraps one key share entry in a key share extension, built from a set entry or parsed from raw
 * bytes. Parsing reads a nonzero two-byte length, then one entry through
 * galnovex.shhxp.DeserializeAndAdvance, and rejects bytes left over.
 * GetDataLength caches the entry size in _length, which SerializeData writes before the entry, so
 * it must be called first.
 */
using System;

namespace Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions
{
	internal class KeyShareClientHelloExtension : Ssh2Extension, IEquatable<KeyShareClientHelloExtension>
	{
		private ushort _length;

		#region Properties

		public KeyShareClientHelloExtension(galnovex.shhxp serverShare, ExtensionDirection extensionDirection)
				: base(ExtensionType.KeyShare, extensionDirection)
		{
			// An unset (default) entry is rejected. It is reported as ArgumentNullException
			// because a struct value cannot itself be null.
			if (!serverShare.IsSet)
			{
				throw new ArgumentNullException(nameof(serverShare));
			}
			ServerShare = serverShare;
		}

		public KeyShareClientHelloExtension(galnovex.twqcv<byte> data, ExtensionDirection extensionDirection)
				: base(ExtensionType.KeyShare, data, extensionDirection)
		{
			DeserializeData();
		}

		public galnovex.shhxp ServerShare { get; private set; }

		#endregion Properties

		private void DeserializeData()
		{
			using (BigEndianDataReader reader = BufferPool.BigEndianDataReader.ReadFrom(_rawData))
			{
				// Only a zero length is rejected here. The entry parser then checks its own length
				// field.
				if (reader.ReadUInt16() == 0)
				{
					throw new ProtocolException("Invalid raw (byte[]) data for extension.");
				}
				ServerShare = galnovex.shhxp.DeserializeAndAdvance(reader);
				if (!SerializationHelper.AllBytesAreRead(reader))
				{
					throw new ProtocolException("Invalid raw (byte[]) data for extension.");
				}
			}
		}

		#region Equality members

		public bool Equals(KeyShareClientHelloExtension other)
		{
			return ServerShare.Equals(other.ServerShare);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			return obj is KeyShareClientHelloExtension && Equals((KeyShareClientHelloExtension)obj);
		}

		public override int GetHashCode()
		{
			return ServerShare.GetHashCode();
		}

		#endregion

		protected override ushort GetDataLength()
		{
			// Example: an entry with a 32-byte value gives 2 + 2 + 32 = 36.
			_length = ServerShare.GetSerializedLength();
			return _length;
		}

		protected override void SerializeData(BigEndianDataWriter writer)
		{
			if (!ServerShare.IsSet)
			{
				throw new InvalidOperationException("Invalid (uninitialized) extension.");
			}
			writer.Write(_length);
			ServerShare.Serialize(writer);
		}
	}
}
