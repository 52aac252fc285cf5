/*
 * Wraps one key share entry in a key share extension, built from a set entry or parsed from raw
 * bytes. Parsing reads a nonzero two-byte length, then one entry through
 * shhxp.DeserializeAndAdvance, and rejects bytes left over. gbbze caches the entry size in
 * _length, which xtjod writes before the entry, so it must be called first.
 */
using System;

namespace galnovex
{
	internal class dnzun : qiird, IEquatable<dnzun>
	{
		private ushort _length;

		#region Properties

		public dnzun(shhxp serverShare, zutnx extensionDirection)
				: base(gnrok.poyoi, extensionDirection)
		{
			// An unset (default) entry is rejected. It is reported as ArgumentNullException
			// because a struct value cannot itself be null.
			if (!serverShare.IsSet)
			{
				throw new ArgumentNullException(nameof(serverShare));
			}
			pbspe = serverShare;
		}

		public dnzun(twqcv<byte> data, zutnx extensionDirection)
				: base(gnrok.poyoi, data, extensionDirection)
		{
			DeserializeData();
		}

		public shhxp pbspe { get; private set; }

		#endregion Properties

		private void DeserializeData()
		{
			using (teddo reader = rfrkf.ljuoc.skiba(nenkz))
			{
				// Only a zero length is rejected here. The entry parser then checks its own length
				// field.
				if (reader.iefhy() == 0)
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
				pbspe = shhxp.DeserializeAndAdvance(reader);
				if (!vjijm.afyuv(reader))
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
			}
		}

		#region Equality members

		public bool Equals(dnzun other)
		{
			return pbspe.Equals(other.pbspe);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			return obj is dnzun && Equals((dnzun)obj);
		}

		public override int GetHashCode()
		{
			return pbspe.GetHashCode();
		}

		#endregion

		protected override ushort gbbze()
		{
			// Example: an entry with a 32-byte value gives 2 + 2 + 32 = 36.
			_length = pbspe.GetSerializedLength();
			return _length;
		}

		protected override void xtjod(ddacc writer)
		{
			if (!pbspe.IsSet)
			{
				throw new InvalidOperationException("Invalid (uninitialized) extension.");
			}
			writer.qisrb(_length);
			pbspe.Serialize(writer);
		}
	}
}
