/*
 * Holds the pre-shared key exchange modes, each a single byte, and answers whether PskKe or
 * PskDheKe is offered. Parsing reads a two-byte data length, a one-byte count and that many mode
 * bytes, rejecting any byte that is not a defined PskKeyExchangeMode and any leftover data.
 * GetDataLength caches the count and total size for SerializeData, so it must be called first.
 */
using System;

namespace Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions
{
	internal class PskKeyExchangeModesExtension : Ssh2Extension, IEquatable<PskKeyExchangeModesExtension>
	{
		private ushort _dataLength;
		private int _listLength;

		#region Constructors

		public PskKeyExchangeModesExtension(galnovex.ajaat<PskKeyExchangeMode> keModes, ExtensionDirection extensionDirection)
				: base(ExtensionType.PskKeyExchangeModes, extensionDirection)
		{
			// An empty collection is rejected. One or more modes are accepted, including
			// duplicates.
			if (keModes.uowbn)
			{
				throw new ArgumentException(nameof(keModes));
			}
			Modes = keModes;
		}

		public PskKeyExchangeModesExtension(galnovex.twqcv<byte> data, ExtensionDirection extensionDirection)
				: base(ExtensionType.PskKeyExchangeModes, data, extensionDirection)
		{
			DeserializeData();
		}

		#endregion Constructors

		#region Properties

		public galnovex.ajaat<PskKeyExchangeMode> Modes { get; private set; }

		#endregion Properties

		public bool SupportsPskKe()
		{
			return Contains(PskKeyExchangeMode.PskKe);
		}

		public bool SupportsPskDheKe()
		{
			return Contains(PskKeyExchangeMode.PskDheKe);
		}

		private bool Contains(PskKeyExchangeMode mode)
		{
			// A single mode is compared directly. Otherwise the collection is scanned until the
			// first match, and false means no element matched.
			if (Modes.nlrkw)
			{
				return Modes.mqczr == mode;
			}
			foreach (PskKeyExchangeMode item in Modes.zhcra)
			{
				if (item == mode)
				{
					return true;
				}
			}
			return false;
		}

		private void DeserializeData()
		{
			using (BigEndianDataReader reader = BufferPool.BigEndianDataReader.ReadFrom(_rawData))
			{
				// Only a zero data length is rejected here. The count byte and the leftover check
				// cover the rest.
				if (reader.ReadUInt16() < 1)
				{
					throw new ProtocolException("Invalid raw (byte[]) data for extension.");
				}
				byte count = reader.ReadByte();
				// A count of 1 builds the single form from one read. Any other count goes through
				// ReadItems with the ModeReader delegate.
				Modes = count == 1
					? (galnovex.ajaat<PskKeyExchangeMode>)ReadMode(reader)
					: (galnovex.ajaat<PskKeyExchangeMode>)SerializationHelper.ReadItems(reader, ModeReader, count);
				if (!SerializationHelper.AllBytesAreRead(reader))
				{
					throw new ProtocolException("Invalid raw (byte[]) data for extension.");
				}
			}
		}

		private static PskKeyExchangeMode ReadMode(BigEndianDataReader reader)
		{
			byte value = reader.ReadByte();
			// The byte is cast and checked with Requires.IsDefined, so an unknown mode value fails
			// the whole parse.
			if (!Requires.IsDefined((PskKeyExchangeMode)value))
			{
				throw new ProtocolException("Invalid raw (byte[]) data for extension.");
			}
			return (PskKeyExchangeMode)value;
		}

		#region Equality members

		public bool Equals(PskKeyExchangeModesExtension other)
		{
			return Modes.Equals(other.Modes);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			return obj is PskKeyExchangeModesExtension && Equals((PskKeyExchangeModesExtension)obj);
		}

		public override int GetHashCode()
		{
			return Modes.GetHashCode();
		}

		#endregion

		protected override ushort GetDataLength()
		{
			_listLength = Modes.jusok;
			// One count byte plus one byte per mode, so 2 modes give 3. The count is written as a
			// byte, so more than 255 modes would wrap.
			_dataLength = (ushort)(_listLength + 1);
			return _dataLength;
		}

		protected override void SerializeData(BigEndianDataWriter writer)
		{
			writer.Write(_dataLength);
			writer.Write((byte)_listLength);
			foreach (PskKeyExchangeMode mode in Modes)
			{
				writer.Write((byte)mode);
			}
		}

		/// <summary>
		/// Static delegate passed to ReadItems, so ReadMode's check applies to every parsed mode.
		/// </summary>
		private static Func<BigEndianDataReader, PskKeyExchangeMode> ModeReader = ReadMode;
	}
}
