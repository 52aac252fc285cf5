using System;
using System.Numerics;
using System.Text;
using Rebex.Security.Cryptography.Internal;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// One ASN.1 element: a universal tag with its content octets. Holds the DER coding of
	/// OBJECT IDENTIFIER values.
	/// </summary>
	internal sealed class Asn1
	{
		/// <summary>The universal tag of an OBJECT IDENTIFIER.</summary>
		public const byte ObjectIdentifierTag = 0x06;

		private readonly byte tag;
		private readonly byte[] content;

		private Asn1(byte tag, byte[] content)
		{
			this.tag = tag;
			this.content = content;
		}

		/// <summary>
		/// Creates an OBJECT IDENTIFIER element from its dotted text.
		/// </summary>
		/// <exception cref="FormatException">The text is no valid OID.</exception>
		public Asn1(string oid)
			: this(ObjectIdentifierTag, EncodeOidContent(oid))
		{
		}

		public byte Tag
		{
			get { return tag; }
		}

		public byte[] Content
		{
			get { return content; }
		}

		/// <summary>
		/// Gets the value of an OBJECT IDENTIFIER element.
		/// </summary>
		public ObjectIdentifier OidValue
		{
			get
			{
				if (tag != ObjectIdentifierTag)
					throw new FormatException("The ASN.1 element is not an object identifier.");
				return new ObjectIdentifier(DecodeOidContent(content));
			}
		}

		/// <summary>
		/// Returns the DER coding (tag, length and content) of an OID given as dotted text.
		/// </summary>
		/// <exception cref="FormatException">The text is no valid OID.</exception>
		public static byte[] SerializeOid(string oid)
		{
			return Asn1Formatter.Format(new Asn1(oid));
		}

		/// <summary>
		/// Reads one element (tag, length, content) that fills the whole buffer.
		/// </summary>
		/// <exception cref="FormatException">The buffer holds no single well-formed element.</exception>
		public static Asn1 Deformat(byte[] buffer)
		{
			if (buffer == null)
				throw new ArgumentNullException("buffer");
			if (buffer.Length < 2)
				throw new FormatException("The ASN.1 element is truncated.");

			byte tag = buffer[0];
			if ((tag & 0x1F) == 0x1F)
				throw new FormatException("Multi-byte ASN.1 tags are not supported.");

			int pos = 1;
			int length = buffer[pos++];
			if (length > 0x7F)
			{
				int count = length & 0x7F;
				if (count == 0 || count > 4 || pos + count > buffer.Length)
					throw new FormatException("Invalid ASN.1 length.");
				long value = 0;
				for (int i = 0; i < count; i++)
					value = (value << 8) | buffer[pos++];
				if (value > int.MaxValue)
					throw new FormatException("Invalid ASN.1 length.");
				length = (int)value;
			}
			if (buffer.Length - pos != length)
				throw new FormatException("The ASN.1 length does not match the data.");

			byte[] content = new byte[length];
			Array.Copy(buffer, pos, content, 0, length);
			return new Asn1(tag, content);
		}

		private static byte[] EncodeOidContent(string oid)
		{
			if (oid == null)
				throw new ArgumentNullException("oid");

			string[] parts = oid.Split('.');
			if (parts.Length < 2)
				throw new FormatException("An OID has at least two arcs.");

			BigInteger[] arcs = new BigInteger[parts.Length];
			for (int i = 0; i < parts.Length; i++)
			{
				string part = parts[i];
				if (part.Length == 0)
					throw new FormatException("An OID arc is empty.");
				for (int j = 0; j < part.Length; j++)
				{
					if (part[j] < '0' || part[j] > '9')
						throw new FormatException("An OID arc holds a character other than a digit.");
				}
				if (part.Length > 1 && part[0] == '0')
					throw new FormatException("An OID arc has a leading zero.");
				arcs[i] = BigInteger.Parse(part, System.Globalization.CultureInfo.InvariantCulture);
			}

			if (arcs[0] > 2)
				throw new FormatException("The first OID arc must be 0, 1 or 2.");
			if (arcs[0] < 2 && arcs[1] > 39)
				throw new FormatException("The second OID arc must be below 40.");

			var output = new System.IO.MemoryStream();
			WriteBase128(output, arcs[0] * 40 + arcs[1]);
			for (int i = 2; i < arcs.Length; i++)
				WriteBase128(output, arcs[i]);
			return output.ToArray();
		}

		private static void WriteBase128(System.IO.Stream output, BigInteger value)
		{
			int groups = 1;
			for (BigInteger v = value >> 7; v > 0; v >>= 7)
				groups++;
			for (int g = groups - 1; g >= 0; g--)
			{
				int b = (int)((value >> (7 * g)) & 0x7F);
				output.WriteByte((byte)(g > 0 ? b | 0x80 : b));
			}
		}

		private static string DecodeOidContent(byte[] content)
		{
			if (content.Length == 0)
				throw new FormatException("An OID has no content.");
			if ((content[content.Length - 1] & 0x80) != 0)
				throw new FormatException("The last OID subidentifier is truncated.");

			StringBuilder sb = new StringBuilder();
			BigInteger value = BigInteger.Zero;
			bool first = true;
			bool start = true;
			for (int i = 0; i < content.Length; i++)
			{
				if (start && content[i] == 0x80)
					throw new FormatException("An OID subidentifier has a leading zero group.");
				start = false;
				value = (value << 7) | (content[i] & 0x7F);
				if ((content[i] & 0x80) != 0)
					continue;

				if (first)
				{
					BigInteger head = value < 80 ? value / 40 : 2;
					sb.Append(head.ToString(System.Globalization.CultureInfo.InvariantCulture));
					sb.Append('.');
					sb.Append((value - head * 40).ToString(System.Globalization.CultureInfo.InvariantCulture));
					first = false;
				}
				else
				{
					sb.Append('.');
					sb.Append(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
				}
				value = BigInteger.Zero;
				start = true;
			}
			return sb.ToString();
		}
	}
}
