/*
 * Padding extension whose size is set by _paddingLength, counted as the whole extension including
 * four header bytes. It is serialized only when that length is above zero, and it writes a
 * two-byte length followed by DataLength zero bytes taken from a rented pooled array. Parsing
 * stores the received data length plus 4, so a round trip keeps PaddingLength.
 */
using System;
using Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions;

namespace galnovex
{
	internal class noivd : qiird, IEquatable<noivd>
	{
		private ushort _paddingLength;

		#region Constructors

		public noivd(ushort paddingLength, zutnx extensionDirection)
				: base(gnrok.lrthe, extensionDirection)
		{
			_paddingLength = paddingLength;
		}

		public noivd(twqcv<byte> data, zutnx extensionDirection)
				: base(gnrok.lrthe, data, extensionDirection)
		{
			DeserializeData();
		}

		#endregion Constructors

		#region Properties

		public bool IsEnabled => _paddingLength > 0;

		public ushort PaddingLength => _paddingLength;

		public ushort TotalLength
		{
			get
			{
				if (IsEnabled)
				{
					// Never less than 4. For example, PaddingLength 2 gives TotalLength 4, and 10
					// gives 10.
					return Math.Max((ushort)4, PaddingLength);
				}
				return 0;
			}
		}

		public ushort DataLength
		{
			get
			{
				// This is the part beyond the four header bytes. PaddingLength 10 gives 6 data
				// bytes, and any value from 1 to 4 gives 0.
				if (!IsEnabled || PaddingLength <= 4)
				{
					return 0;
				}
				return (ushort)(PaddingLength - 4);
			}
		}

		public override bool sscfl => IsEnabled;

		#endregion Properties

		/// <summary>
		/// Changes the size after construction. Setting 0 turns off sscfl and makes ocomz return
		/// null.
		/// </summary>
		public void zcysj(ushort paddingLength)
		{
			_paddingLength = paddingLength;
		}

		#region Equality members

		public bool Equals(noivd other)
		{
			if (other == null)
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}
			return base.Equals((qiird)other) && _paddingLength == other._paddingLength;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if (ReferenceEquals(this, obj))
			{
				return true;
			}
			if (obj.GetType() != GetType())
			{
				return false;
			}
			return Equals((noivd)obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode() * 397 ^ _paddingLength.GetHashCode();
		}

		#endregion

		protected override ushort? ocomz()
		{
			if (!IsEnabled)
			{
				return null;
			}
			// A disabled padding returns null instead of the base length.
			return base.ocomz();
		}

		protected override ushort gbbze()
		{
			return DataLength;
		}

		protected override void xtjod(ddacc writer)
		{
			writer.qisrb(DataLength);
			if (DataLength == 0)
			{
				return;
			}
			// The view is limited to DataLength bytes from offset 0, so only that many bytes are
			// cleared and written, whatever the rented array's size.
			twqcv<byte> padding = new twqcv<byte>(SharedArrayPool<byte>.Instance.Rent(DataLength), 0, DataLength);
			try
			{
				// A pooled array can still hold earlier contents, so it is zeroed before being
				// written.
				MemoryHelper.Clear(padding);
				nabgr.zdcua(writer, padding);
			}
			finally
			{
				if (padding.aiiww)
				{
					SharedArrayPool<byte>.Instance.Return(padding.yqnzg, false);
				}
			}
		}

		private void DeserializeData()
		{
			using (teddo reader = rfrkf.ljuoc.skiba(nenkz))
			{
				ushort length = reader.iefhy();
				// The padding content is skipped unread, so any byte values are accepted.
				reader.mbtyp(length);
				// Example: a received length of 6 gives PaddingLength 10, which DataLength turns
				// back into 6. Lengths above 65531 wrap in the cast.
				_paddingLength = (ushort)(length + 4);
				if (!vjijm.afyuv(reader))
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
			}
		}
	}
}
