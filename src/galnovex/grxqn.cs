/*
 * Holds a single selected key exchange group, tagged as a key share extension, whose data is
 * exactly four bytes: a two-byte length that must equal 2, then the two-byte group code. Parsing
 * accepts any code.
 */
using System;
using NamedGroup = Rebex.Net.NamedGroup;

namespace galnovex
{
	internal class grxqn : qiird, IEquatable<grxqn>
	{
		public const ushort BytesCount = 2;

		#region Constructors

		public grxqn(twqcv<byte> data, zutnx extensionDirection)
				: base(gnrok.poyoi, data, extensionDirection)
		{
			DeserializeData();
		}

		#endregion Constructors

		#region Properties

		public NamedGroup cmxdc { get; private set; }

		#endregion Properties

		private void DeserializeData()
		{
			using (teddo reader = rfrkf.ljuoc.skiba(nenkz))
			{
				// The inner length must equal BytesCount exactly. Any other value, larger or
				// smaller, is rejected before the group is read.
				if (reader.iefhy() != BytesCount)
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
				// The cast does not check that the code is defined.
				cmxdc = (NamedGroup)reader.iefhy();

				if (!vjijm.afyuv(reader))
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
			}
		}

		#region Equality members

		public bool Equals(grxqn other)
		{
			return cmxdc == other.cmxdc;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			return obj is grxqn && Equals((grxqn)obj);
		}

		public override int GetHashCode()
		{
			return (ushort)cmxdc;
		}

		#endregion

		protected override ushort gbbze()
		{
			// This is the same value as BytesCount, which xtjod writes as the leading length
			// before the group.
			return 2;
		}

		protected override void xtjod(ddacc writer)
		{
			writer.qisrb(BytesCount);
			writer.qisrb((ushort)cmxdc);
		}
	}
}
