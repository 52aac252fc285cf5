/*
 * Models an extension that carries a list of distinguished names. Raw bytes are read as a 16-bit
 * total length, a 16-bit list length and names each prefixed by a 16-bit length; the other
 * constructor builds it from a name list. gbbze encodes the names and records the lengths that
 * xtjod writes, so it must run first. Equality and hashing use the semicolon-joined text of the
 * names.
 */
using System;
using Rebex.Security.Certificates;

namespace galnovex
{
	internal class gyuco : qiird, IEquatable<gyuco>
	{
		public const int efudk = 5;
		public const int peuin = 65535;
		public const int ajxmx = 3;
		public const int bntis = 65535;
		public const int qvsyj = 1;
		public const int oyubn = 65535;
		private twqcv<DistinguishedName> authorities;
		private byte[][] encodedNames;
		private ushort namesLength;
		private ushort totalLength;
		private static Func<teddo, DistinguishedName> nameReader = new Func<teddo, DistinguishedName>(ReadName);

		public twqcv<DistinguishedName> xhfdb
		{
			get
			{
				return authorities;
			}
		}

		public gyuco(twqcv<byte> rawData, zutnx messageType)
			: base(gnrok.nupbl, rawData, messageType)
		{
			ParseRawData();
		}

		public gyuco(twqcv<DistinguishedName> names, zutnx messageType)
			: base(gnrok.nupbl, messageType)
		{
			// A name list whose uvgli flag is set is refused.
			if (names.uvgli)
			{
				throw new ArgumentException("authorities");
			}
			authorities = names;
		}

		public bool Equals(gyuco other)
		{
			// Compares the rendered text of the names, not their encoded bytes.
			return Describe().Equals(other.Describe());
		}

		public override string ToString()
		{
			return Describe();
		}

		protected override ushort gbbze()
		{
			encodedNames = new byte[this.xhfdb.vczol][];
			int num = 0;
			for (int i = 0; i < authorities.Length; i++)
			{
				byte[] array = authorities[i].ToArray();
				encodedNames[i] = array;
				namesLength = 0;
				// Each name adds its encoded bytes plus a 2-byte length prefix; names of 10 and 20
				// bytes give 34, and totalLength becomes 36.
				num += array.Length + 2;
			}
			namesLength = (ushort)num;
			// The total adds the 2-byte list-length field to the size of the names.
			totalLength = (ushort)(namesLength + 2);
			return totalLength;
		}

		protected override void xtjod(ddacc stream)
		{
			stream.qisrb(totalLength);
			stream.qisrb(namesLength);
			byte[][] array = encodedNames;
			foreach (byte[] name in array)
			{
				stream.qisrb((ushort)name.Length);
				stream.cbysd(name);
			}
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is gyuco && Equals((gyuco)obj);
		}

		public override int GetHashCode()
		{
			return Describe().GetHashCode();
		}

		private void ParseRawData()
		{
			using (teddo reader = rfrkf.ljuoc.skiba(nenkz))
			{
				ushort num = reader.iefhy();
				// 5 is the smallest body: a 2-byte list length plus one name made of a 2-byte
				// prefix and a single byte.
				if (num < 5 || num > 65535)
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
				ushort num2 = reader.iefhy();
				if (num2 < 3 || num > 65535)
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
				// Passes the list length and ReadName to vjijm.onmbl to build the list of names.
				authorities = vjijm.onmbl<DistinguishedName>(reader, nameReader, num2);
				if (!vjijm.afyuv(reader))
				{
					throw new ntqwj("Invalid raw (byte[]) data for extension.");
				}
			}
		}

		private static DistinguishedName ReadName(teddo reader)
		{
			ushort num = reader.iefhy();
			// A zero-length name is rejected.
			if (num == 0 || num > 65535)
			{
				throw new ntqwj("Invalid raw (byte[]) data for extension.");
			}
			return new DistinguishedName(reader.lwyaf(num));
		}

		private string Describe()
		{
			string text = string.Empty;
			using (twqcv<DistinguishedName>.czoeb enumerator = xhfdb.innkr())
			{
				while (enumerator.MoveNext())
				{
					DistinguishedName distinguishedName = enumerator.Current;
					// Names are joined with ";" and no leading separator, and an empty list yields
					// an empty string.
					text = (text.Length == 0 ? distinguishedName.ToString() : (text + ";" + distinguishedName));
				}
			}
			return text;
		}
	}
}
