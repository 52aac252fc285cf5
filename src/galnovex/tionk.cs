/*
 * Carries the list of supported key exchange groups, each a two-byte code. Parsing reads a
 * two-byte data length, then a two-byte list length that must be even and at least 2, then list
 * length / 2 codes through the GroupReader delegate, and rejects leftovers. gbbze computes and
 * caches both lengths for xtjod, so it must run first.
 */
using System;
using NamedGroup = Rebex.Net.NamedGroup;

namespace galnovex
{
	internal class tionk : qiird, IEquatable<tionk>
	{
		public const int MinListLength = 2;
		public const int MaxListLength = 65535;

		private int _listLength;
		private ushort _dataLength;

		#region Constructors

		public tionk(twqcv<NamedGroup> list, zutnx extensionDirection)
				: base(gnrok.qxqkn, extensionDirection)
		{
			if (!list.aiiww)
			{
				throw new ArgumentNullException(nameof(list));
			}
			uduub = list;
		}

		public tionk(twqcv<byte> data, zutnx extensionDirection)
				: base(gnrok.qxqkn, data, extensionDirection)
		{
			DeserializeData();
		}

		#endregion Constructors

		#region Properties

		public twqcv<NamedGroup> uduub { get; private set; }

		#endregion Properties

		private void DeserializeData()
		{
			using (teddo reader = rfrkf.ljuoc.skiba(nenkz))
			{
				if (reader.iefhy() < 2)
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
				ushort listLength = reader.iefhy();
				// Each group is two bytes, so an odd length cannot split into whole codes. For
				// example, 6 gives 3 groups, while 5 is rejected.
				if (listLength < MinListLength || listLength > MaxListLength || IsOdd(listLength))
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
				int count = listLength / 2;
				// Codes are cast without checking that they are defined, so unknown groups are
				// kept in the list.
				uduub = vjijm.hzxkg(reader, GroupReader, count);
				if (!vjijm.afyuv(reader))
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
			}
		}

		private static NamedGroup ReadGroup(teddo reader)
		{
			return (NamedGroup)reader.iefhy();
		}

		private static bool IsOdd(ushort value)
		{
			return value % 2 != 0;
		}

		#region Equality members

		public bool Equals(tionk other)
		{
			return uduub.Equals(other.uduub);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			return obj is tionk && Equals((tionk)obj);
		}

		public override int GetHashCode()
		{
			return uduub.GetHashCode();
		}

		#endregion

		protected override ushort gbbze()
		{
			// The cast applies to the count before the multiply, so the product is an int.
			// Example: 4 groups give a list length of 8 and a data length of 10. A list length
			// above 65533 wraps in the ushort cast.
			_listLength = (ushort)uduub.Length * 2;
			_dataLength = (ushort)(_listLength + 2);
			return _dataLength;
		}

		protected override void xtjod(ddacc writer)
		{
			writer.qisrb(_dataLength);
			writer.qisrb((ushort)_listLength);
			// Groups are written in collection order, two bytes each, matching the list length
			// just written.
			foreach (NamedGroup group in uduub)
			{
				writer.qisrb((ushort)group);
			}
		}

		/// <summary>
		/// A static field, so hzxkg is handed one delegate instance instead of a fresh
		/// conversion of ReadGroup on each parse.
		/// </summary>
		private static readonly Func<teddo, NamedGroup> GroupReader = ReadGroup;
	}
}
