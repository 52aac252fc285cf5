/*
 * Models an extension whose body is either empty or one 32-bit value. It is parsed from raw bytes
 * or built from a nullable value. The base class then sizes it through gbbze and writes it through
 * xtjod.
 */
using System;

namespace galnovex
{
	internal class arsve : qiird, IEquatable<arsve>
	{
		private uint? maxEarlyDataSize;

		private ushort totalLength;

		public uint? hvcbo
		{
			get
			{
				return maxEarlyDataSize;
			}
		}

		public arsve(uint? maxSize, zutnx messageType)
			: base(gnrok.ilytr, messageType)
		{
			maxEarlyDataSize = maxSize;
		}

		public arsve(twqcv<byte> rawData, zutnx messageType)
			: base(gnrok.ilytr, rawData, messageType)
		{
			ParseRawData();
		}

		private void ParseRawData()
		{
			using (teddo reader = rfrkf.ljuoc.skiba(nenkz))
			{
				// A nonzero 16-bit length prefix means a 32-bit value follows, and a zero prefix
				// leaves the value null; the reader must then satisfy vjijm.afyuv or parsing
				// throws.
				maxEarlyDataSize = ((reader.iefhy() != 0) ? new uint?(reader.upnce()) : null);
				if (!vjijm.afyuv(reader))
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
			}
		}

		public bool Equals(arsve other)
		{
			uint? num = maxEarlyDataSize;
			uint? num2 = other.hvcbo;
			// GetValueOrDefault alone would treat null and 0 as equal, so the HasValue comparison
			// is needed to tell an absent value from a zero value.
			if (num.GetValueOrDefault() == num2.GetValueOrDefault())
			{
				return num.HasValue == num2.HasValue;
			}
			return false;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is arsve && Equals((arsve)obj);
		}

		public override int GetHashCode()
		{
			return hvcbo.GetHashCode();
		}

		protected override ushort gbbze()
		{
			// Records 4 when a value is present and 0 otherwise; xtjod writes this field as the
			// length prefix, so gbbze must run before xtjod.
			ushort num = (ushort)(totalLength = ((!maxEarlyDataSize.HasValue) ? ((ushort)0) : ((ushort)4)));
			return num;
		}

		protected override void xtjod(ddacc stream)
		{
			stream.qisrb(totalLength);
			if (maxEarlyDataSize.HasValue)
			{
				stream.pngmp(maxEarlyDataSize.Value);
			}
		}
	}
}
