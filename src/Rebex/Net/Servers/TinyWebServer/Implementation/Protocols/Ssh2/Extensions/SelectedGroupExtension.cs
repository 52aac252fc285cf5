/*
 * Holds a single selected key exchange group, tagged as a key share extension, whose data is
 * exactly four bytes: a two-byte length that must equal 2, then the two-byte group code. The
 * constructor from a group requires a defined enum value, while parsing accepts any code.
 */
using System;

namespace Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions
{
	internal class SelectedGroupExtension : Ssh2Extension, IEquatable<SelectedGroupExtension>
	{
		public const ushort BytesCount = 2;

		#region Constructors

		public SelectedGroupExtension(NamedGroup selectedGroup, ExtensionDirection extensionDirection)
				: base(ExtensionType.KeyShare, extensionDirection)
		{
			Requires.Defined(selectedGroup);

			SelectedGroup = selectedGroup;
		}

		public SelectedGroupExtension(TwoWayPath<byte> data, ExtensionDirection extensionDirection)
				: base(ExtensionType.KeyShare, data, extensionDirection)
		{
			DeserializeData();
		}

		#endregion Constructors

		#region Properties

		public NamedGroup SelectedGroup { get; private set; }

		#endregion Properties

		private void DeserializeData()
		{
			using (BigEndianDataReader reader = BufferPool.BigEndianDataReader.ReadFrom(_rawData))
			{
				// The inner length must equal BytesCount exactly. Any other value, larger or
				// smaller, is rejected before the group is read.
				if (reader.ReadUInt16() != BytesCount)
				{
					throw new ProtocolException("Invalid raw (byte[]) data for extension.");
				}
				// The cast does not check that the code is defined, unlike the constructor's
				// Requires.Defined.
				SelectedGroup = (NamedGroup)reader.ReadUInt16();

				if (!SerializationHelper.AllBytesAreRead(reader))
				{
					throw new ProtocolException("Invalid raw (byte[]) data for extension.");
				}
			}
		}

		#region Equality members

		public bool Equals(SelectedGroupExtension other)
		{
			return SelectedGroup == other.SelectedGroup;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			return obj is SelectedGroupExtension && Equals((SelectedGroupExtension)obj);
		}

		public override int GetHashCode()
		{
			return (ushort)SelectedGroup;
		}

		#endregion

		protected override ushort GetDataLength()
		{
			// This is the same value as BytesCount, which SerializeData writes as the leading
			// length before the group.
			return 2;
		}

		protected override void SerializeData(BigEndianDataWriter writer)
		{
			writer.Write(BytesCount);
			writer.Write((ushort)SelectedGroup);
		}
	}
}
