using System;

namespace Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions
{
	/// <summary>
	/// Base of a TLS hello extension: its type, the handshake message it is carried in, and, for a
	/// received extension, its raw data (the two-byte data length followed by the data). The
	/// serialized form is the two-byte type followed by what SerializeData writes, so its length is
	/// 4 plus GetDataLength.
	/// </summary>
	internal abstract class Ssh2Extension : IEquatable<Ssh2Extension>
	{
		private readonly ExtensionType _type;
		private readonly ExtensionDirection _direction;
		private readonly ushort _fixedDataLength;

		/// <summary>
		/// Received data: two-byte length, then the extension data. Null for a built extension.
		/// </summary>
		protected readonly galnovex.twqcv<byte> _rawData;

		protected Ssh2Extension(ExtensionType type, ExtensionDirection direction)
			: this(type, direction, 0)
		{
		}

		protected Ssh2Extension(ExtensionType type, ExtensionDirection direction, ushort dataLength)
		{
			_type = type;
			_direction = direction;
			_fixedDataLength = dataLength;
		}

		protected Ssh2Extension(ExtensionType type, galnovex.twqcv<byte> data, ExtensionDirection direction)
		{
			if (!data.aiiww)
			{
				throw new ArgumentNullException(nameof(data));
			}
			_type = type;
			_direction = direction;
			_rawData = data;
		}

		public ExtensionType Type => _type;

		public ExtensionDirection Direction => _direction;

		/// <summary>
		/// False for an extension that is to be left out of the hello message.
		/// </summary>
		public virtual bool ShouldBeSerialized => true;

		/// <summary>
		/// Number of bytes Serialize writes: type, data length and data.
		/// </summary>
		protected virtual ushort? GetSerializedLength()
		{
			return (ushort)(4 + GetDataLength());
		}

		/// <summary>
		/// Length of the extension data, not counting the two-byte length before it.
		/// </summary>
		protected virtual ushort GetDataLength()
		{
			return _fixedDataLength;
		}

		/// <summary>
		/// Writes the two-byte data length, then the data.
		/// </summary>
		protected abstract void SerializeData(BigEndianDataWriter writer);

		/// <summary>
		/// Writes the two-byte extension type, then the data with its length.
		/// </summary>
		public void Serialize(BigEndianDataWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException(nameof(writer));
			}
			// The subclasses work out their lengths here and write them in SerializeData.
			GetSerializedLength();
			writer.Write((ushort)_type);
			SerializeData(writer);
		}

		public bool Equals(Ssh2Extension other)
		{
			if (other == null)
			{
				return false;
			}
			return _type == other._type && _direction == other._direction;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as Ssh2Extension);
		}

		public override int GetHashCode()
		{
			return (int)_type * 397 ^ (int)_direction;
		}
	}
}
