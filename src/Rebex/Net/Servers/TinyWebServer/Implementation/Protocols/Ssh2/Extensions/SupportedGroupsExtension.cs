/*
 * Carries the list of supported key exchange groups, each a two-byte code. Parsing reads a
 * two-byte data length, then a two-byte list length that must be even and at least 2, then list
 * length / 2 codes through the GroupReader delegate, and rejects leftovers. GetDataLength computes
 * and caches both lengths for SerializeData, so it must run first.
 */
using System;

namespace Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions
{
	internal class SupportedGroupsExtension : Ssh2Extension, IEquatable<SupportedGroupsExtension>
	{
		public const int MinListLength = 2;
		public const int MaxListLength = 65535;

		private int _listLength;
		private ushort _dataLength;

		#region Constructors

		public SupportedGroupsExtension(TwoWayPath<NamedGroup> list, ExtensionDirection extensionDirection)
				: base(ExtensionType.SupportedGroups, extensionDirection)
		{
			if (list.IsNull)
			{
				throw new ArgumentNullException(nameof(list));
			}
			SupportedGroups = list;
		}

		public SupportedGroupsExtension(TwoWayPath<byte> data, ExtensionDirection extensionDirection)
				: base(ExtensionType.SupportedGroups, data, extensionDirection)
		{
			DeserializeData();
		}

		#endregion Constructors

		#region Properties

		public TwoWayPath<NamedGroup> SupportedGroups { get; private set; }

		#endregion Properties

		private void DeserializeData()
		{
			using (BigEndianDataReader reader = BufferPool.BigEndianDataReader.ReadFrom(_rawData))
			{
				if (reader.ReadUInt16() < 2)
				{
					throw new ProtocolException("Invalid raw (byte[]) data for extension.");
				}
				ushort listLength = reader.ReadUInt16();
				// Each group is two bytes, so an odd length cannot split into whole codes. For
				// example, 6 gives 3 groups, while 5 is rejected.
				if (listLength < MinListLength || listLength > MaxListLength || IsOdd(listLength))
				{
					throw new ProtocolException("Invalid raw (byte[]) data for extension.");
				}
				int count = listLength / 2;
				// Codes are cast without checking that they are defined, so unknown groups are
				// kept in the list.
				SupportedGroups = (TwoWayPath<NamedGroup>)SerializationHelper.ReadItems(reader, GroupReader, count);
				if (!SerializationHelper.AllBytesAreRead(reader))
				{
					throw new ProtocolException("Invalid raw (byte[]) data for extension.");
				}
			}
		}

		private static NamedGroup ReadGroup(BigEndianDataReader reader)
		{
			return (NamedGroup)reader.ReadUInt16();
		}

		private static bool IsOdd(ushort value)
		{
			return value % 2 != 0;
		}

		#region Equality members

		public bool Equals(SupportedGroupsExtension other)
		{
			return SupportedGroups.Equals(other.SupportedGroups);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			return obj is SupportedGroupsExtension && Equals((SupportedGroupsExtension)obj);
		}

		public override int GetHashCode()
		{
			return SupportedGroups.GetHashCode();
		}

		#endregion

		protected override ushort GetDataLength()
		{
			// The cast applies to UsedCount before the multiply, so the product is an int.
			// Example: 4 groups give a list length of 8 and a data length of 10. A list length
			// above 65533 wraps in the ushort cast.
			_listLength = (ushort)SupportedGroups.UsedCount * 2;
			_dataLength = (ushort)(_listLength + 2);
			return _dataLength;
		}

		protected override void SerializeData(BigEndianDataWriter writer)
		{
			writer.Write(_dataLength);
			writer.Write((ushort)_listLength);
			// Groups are written in collection order, two bytes each, matching the list length
			// just written.
			foreach (NamedGroup group in SupportedGroups)
			{
				writer.Write((ushort)group);
			}
		}

		/// <summary>
		/// A static field, so ReadItems is handed one delegate instance instead of a fresh
		/// conversion of ReadGroup on each parse.
		/// </summary>
		private static readonly Func<BigEndianDataReader, NamedGroup> GroupReader = ReadGroup;
	}
}
