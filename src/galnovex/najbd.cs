/*
 * Models an extension of type tbrvj or aaxza that carries a list of jhjqd values, each two bytes
 * wide, built either from a list or by parsing raw bytes; any other extension type is rejected.
 * Writing is two-phase: gbbze computes and caches the list and total lengths, and xtjod then
 * writes those cached values followed by each value, so gbbze must run before xtjod.
 */
using System;
namespace galnovex
{
	internal class najbd : qiird, IEquatable<najbd>
	{
		public const int ydsbe = 2;

		public const int usinh = 65534;

		private ushort listLength;

		private ushort totalLength;

		[twiit]
		private twqcv<jhjqd> algorithms;

		[twiit]
		private static Func<teddo, jhjqd> algorithmReader = readAlgorithm;

		public twqcv<jhjqd> pgqmt => algorithms;

		public najbd(gnrok extensionType, twqcv<jhjqd> supportedSignatureAlgorithms, zutnx handshakeType)
			: base(extensionType, handshakeType)
		{
			switch (extensionType)
			{
			default:
				throw new ArgumentException("extensionType");
			case gnrok.tbrvj:
			case gnrok.aaxza:
				if (supportedSignatureAlgorithms.uvgli)
				{
					throw new ArgumentNullException("supportedSignatureAlgorithms");
				}
				algorithms = supportedSignatureAlgorithms;
				break;
			}
		}

		public najbd(gnrok extensionType, twqcv<byte> rawData, zutnx handshakeType)
			: base(extensionType, rawData, handshakeType)
		{
			switch (extensionType)
			{
			default:
				throw new ArgumentException("extensionType");
			case gnrok.tbrvj:
			case gnrok.aaxza:
				readRawData();
				break;
			}
		}

		private void readRawData()
		{
			using (teddo reader = rfrkf.ljuoc.skiba(nenkz))
			{
				// The first two-byte value must be at least 4 and is then discarded; the second is
				// the list length, which must be even and lie between 2 and 65534, the bounds
				// ydsbe and usinh.
				if (reader.iefhy() < 4)
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
				ushort length = reader.iefhy();
				if (length < 2 || length > 65534 || isOdd(length))
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
				// Each entry is two bytes, so a list length of 6 yields 3 values; vjijm.afyuv must
				// then also pass.
				int count = length / 2;
				algorithms = vjijm.hzxkg(reader, algorithmReader, count);
				if (!vjijm.afyuv(reader))
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
			}
		}

		public bool Equals(najbd other)
		{
			// Only the value lists are compared; the extension type is not.
			return pgqmt.Equals(other.pgqmt);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if (obj is najbd)
			{
				return Equals((najbd)obj);
			}
			return false;
		}

		public override int GetHashCode()
		{
			return pgqmt.GetHashCode();
		}

		protected override ushort gbbze()
		{
			// For 3 values this gives listLength 6 and totalLength 8, the extra 2 covering the
			// list length field itself.
			listLength = (ushort)(pgqmt.Length * 2);
			totalLength = (ushort)(listLength + 2);
			return totalLength;
		}

		protected override void xtjod(ddacc writer)
		{
			writer.qisrb(totalLength);
			writer.qisrb(listLength);
			using (twqcv<jhjqd>.czoeb enumerator = pgqmt.innkr())
			{
				while (enumerator.MoveNext())
				{
					jhjqd algorithm = enumerator.Current;
					writer.qisrb((ushort)algorithm);
				}
			}
		}

		private static bool isOdd(ushort value)
		{
			return (value & 1) != 0;
		}

		private static jhjqd readAlgorithm(teddo reader)
		{
			return (jhjqd)reader.iefhy();
		}
	}
}
