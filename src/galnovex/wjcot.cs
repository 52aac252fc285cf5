/*
 * Models an extension holding one opaque cookie buffer. It is parsed from a 16-bit total length
 * and a length-prefixed cookie, or built from a kixhe wrapper. gbbze must run before xtjod because
 * it records the total length that xtjod writes first.
 */
using System;

namespace galnovex
{
	internal class wjcot : qiird, IEquatable<wjcot>
	{
		public const int bxhsp = 1;
		public const int qwufh = 65535;
		private kixhe cookie;
		private ushort totalLength;

		public wjcot(kixhe value, zutnx messageType)
			: base(gnrok.gbeum, messageType)
		{
			cookie = value;
		}

		public wjcot(twqcv<byte> rawData, zutnx messageType)
			: base(gnrok.gbeum, rawData, messageType)
		{
			ParseRawData();
		}

		public twqcv<byte> hruzm
		{
			get
			{
				return cookie.dvvhd;
			}
		}

		private void ParseRawData()
		{
			using (teddo reader = rfrkf.ljuoc.skiba(nenkz))
			{
				// A total length below 4 is rejected before the cookie is read.
				if (reader.iefhy() < 4)
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
				ushort num = reader.iefhy();
				// A zero-length cookie is rejected, and kixhe wraps the bytes that were read.
				if (num == 0 || num > 65535)
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
				cookie = new kixhe(reader.ftmwo(num));
				if (!vjijm.afyuv(reader))
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
			}
		}

		public bool Equals(wjcot other)
		{
			return hruzm.Equals(other.hruzm);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is wjcot && Equals((wjcot)obj);
		}

		public override int GetHashCode()
		{
			return hruzm.GetHashCode();
		}

		protected override void xtjod(ddacc stream)
		{
			stream.qisrb(totalLength);
			stream.qisrb((ushort)cookie.dvvhd.Length);
			nabgr.zdcua(stream, cookie.dvvhd);
		}

		protected override ushort gbbze()
		{
			// The total is the cookie length plus its 2-byte prefix; a 32-byte cookie gives 34.
			totalLength = (ushort)(cookie.dvvhd.Length + 2);
			return totalLength;
		}
	}
}
