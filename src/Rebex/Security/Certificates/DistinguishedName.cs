using System;
using System.Collections.Generic;
using System.Formats.Asn1;
using System.Security.Cryptography;
using System.Text;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Represents an X.500 distinguished name (the RDNSequence of RFC 5280) decoded from its DER
	/// encoding. The original encoding is kept, so encoding a decoded name gives the same bytes.
	/// </summary>
	public class DistinguishedName
	{
		private readonly byte[] encoded;

		/// <summary>
		/// The relative distinguished names in encoding order (least specific first); each holds
		/// one or more attributes.
		/// </summary>
		private readonly List<Attribute[]> rdns;

		private string text;

		/// <summary>
		/// Initializes a new instance of the <see cref="DistinguishedName"/> class from its DER
		/// encoding.
		/// </summary>
		/// <param name="data">DER-encoded Name (a SEQUENCE of RDN sets).</param>
		public DistinguishedName(byte[] data)
		{
			if (data == null)
				throw new ArgumentNullException("data");

			this.encoded = (byte[])data.Clone();
			this.rdns = Decode(this.encoded);
		}

		/// <summary>
		/// Returns the DER encoding of the name.
		/// </summary>
		/// <returns>A copy of the encoded name.</returns>
		public byte[] ToArray()
		{
			return (byte[])this.encoded.Clone();
		}

		/// <summary>
		/// Returns a copy of the name.
		/// </summary>
		internal DistinguishedName bjwvt()
		{
			return new DistinguishedName(this.encoded);
		}

		/// <summary>
		/// Returns the name in the usual form, most specific part first, such as
		/// "CN=www.example.com, O=Example, C=US".
		/// </summary>
		public override string ToString()
		{
			if (this.text == null)
			{
				StringBuilder sb = new StringBuilder();
				for (int i = this.rdns.Count - 1; i >= 0; i--)
				{
					if (sb.Length > 0)
						sb.Append(", ");

					Attribute[] rdn = this.rdns[i];
					for (int j = 0; j < rdn.Length; j++)
					{
						if (j > 0)
							sb.Append(" + ");
						sb.Append(rdn[j].ToString());
					}
				}
				this.text = sb.ToString();
			}

			return this.text;
		}

		/// <summary>
		/// Determines whether two names are equal: they must have the same RDNs in the same order,
		/// and string values are compared case-insensitively with white space collapsed
		/// (RFC 5280, section 7.1); other values are compared by their encoding.
		/// </summary>
		public override bool Equals(object obj)
		{
			DistinguishedName other = obj as DistinguishedName;
			if (other == null)
				return false;
			if (ReferenceEquals(this, other))
				return true;
			if (this.rdns.Count != other.rdns.Count)
				return false;

			for (int i = 0; i < this.rdns.Count; i++)
			{
				Attribute[] a = this.rdns[i];
				Attribute[] b = other.rdns[i];
				if (a.Length != b.Length)
					return false;

				// attributes in a multi-valued RDN form a set, so their order does not matter
				bool[] used = new bool[b.Length];
				foreach (Attribute x in a)
				{
					bool found = false;
					for (int k = 0; k < b.Length; k++)
					{
						if (!used[k] && x.Matches(b[k]))
						{
							used[k] = true;
							found = true;
							break;
						}
					}
					if (!found)
						return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Returns a hash code consistent with <see cref="Equals(object)"/>.
		/// </summary>
		public override int GetHashCode()
		{
			int hash = this.rdns.Count;
			foreach (Attribute[] rdn in this.rdns)
			{
				int rdnHash = 0;
				foreach (Attribute attribute in rdn)
					rdnHash ^= attribute.GetMatchHashCode();
				hash = hash * 31 + rdnHash;
			}
			return hash;
		}

		private static List<Attribute[]> Decode(byte[] data)
		{
			List<Attribute[]> result = new List<Attribute[]>();
			try
			{
				AsnReader reader = new AsnReader(data, AsnEncodingRules.BER);
				AsnReader sequence = reader.ReadSequence();
				reader.ThrowIfNotEmpty();

				while (sequence.HasData)
				{
					AsnReader set = sequence.ReadSetOf(skipSortOrderValidation: true);
					List<Attribute> rdn = new List<Attribute>();
					while (set.HasData)
					{
						AsnReader pair = set.ReadSequence();
						string oid = pair.ReadObjectIdentifier();
						Asn1Tag tag = pair.PeekTag();
						byte[] value = pair.ReadEncodedValue().ToArray();
						pair.ThrowIfNotEmpty();
						rdn.Add(new Attribute(oid, tag, value));
					}

					if (rdn.Count == 0)
						throw new CryptographicException("Distinguished name contains an empty RDN.");

					result.Add(rdn.ToArray());
				}
			}
			catch (AsnContentException ex)
			{
				throw new CryptographicException("Invalid distinguished name.", ex);
			}

			return result;
		}

		/// <summary>
		/// One attribute type and value of an RDN.
		/// </summary>
		internal sealed class Attribute
		{
			private readonly string oid;
			private readonly byte[] encodedValue;

			/// <summary>
			/// The decoded text of a string value, or null when the value is not a string type.
			/// </summary>
			private readonly string value;

			public Attribute(string oid, Asn1Tag tag, byte[] encodedValue)
			{
				this.oid = oid;
				this.encodedValue = encodedValue;
				this.value = DecodeString(tag, encodedValue);
			}

			internal static string DecodeString(Asn1Tag tag, byte[] encodedValue)
			{
				if (tag.TagClass != TagClass.Universal || tag.IsConstructed)
					return null;

				AsnReader reader = new AsnReader(encodedValue, AsnEncodingRules.BER);
				switch ((UniversalTagNumber)tag.TagValue)
				{
					case UniversalTagNumber.UTF8String:
					case UniversalTagNumber.PrintableString:
					case UniversalTagNumber.NumericString:
					case UniversalTagNumber.IA5String:
					case UniversalTagNumber.VisibleString:
					case UniversalTagNumber.BMPString:
					case UniversalTagNumber.T61String:
						return reader.ReadCharacterString((UniversalTagNumber)tag.TagValue);
					case UniversalTagNumber.UniversalString:
						byte[] bytes = reader.ReadOctetString(new Asn1Tag(UniversalTagNumber.UniversalString));
						return new UTF32Encoding(true, false, true).GetString(bytes);
					default:
						return null;
				}
			}

			public bool Matches(Attribute other)
			{
				if (this.oid != other.oid)
					return false;

				if (this.value != null && other.value != null)
					return string.Equals(Normalize(this.value), Normalize(other.value), StringComparison.OrdinalIgnoreCase);

				return this.encodedValue.AsSpan().SequenceEqual(other.encodedValue);
			}

			public int GetMatchHashCode()
			{
				int hash = this.oid.GetHashCode();
				if (this.value != null)
					return hash ^ StringComparer.OrdinalIgnoreCase.GetHashCode(Normalize(this.value));

				foreach (byte b in this.encodedValue)
					hash = hash * 31 + b;
				return hash;
			}

			/// <summary>
			/// Trims the value and collapses inner runs of white space to a single space.
			/// </summary>
			private static string Normalize(string s)
			{
				StringBuilder sb = new StringBuilder(s.Length);
				bool space = false;
				foreach (char c in s.Trim())
				{
					if (char.IsWhiteSpace(c))
					{
						space = true;
						continue;
					}
					if (space)
						sb.Append(' ');
					space = false;
					sb.Append(c);
				}
				return sb.ToString();
			}

			public override string ToString()
			{
				string name = GetShortName(this.oid);
				string key = name ?? ("OID." + this.oid);

				if (this.value == null)
				{
					// values that are not strings are shown as the hex of their encoding (RFC 4514)
					StringBuilder hex = new StringBuilder("#");
					foreach (byte b in this.encodedValue)
						hex.Append(b.ToString("X2"));
					return key + "=" + hex.ToString();
				}

				return key + "=" + Quote(this.value);
			}

			/// <summary>
			/// Puts a value in double quotes, doubling any quote inside, when it holds a character
			/// that would otherwise be read as part of the name's syntax.
			/// </summary>
			private static string Quote(string s)
			{
				bool needsQuotes = s.Length == 0 ? false : (s[0] == ' ' || s[0] == '#' || s[s.Length - 1] == ' ');
				if (!needsQuotes)
				{
					foreach (char c in s)
					{
						if (c == ',' || c == '+' || c == '=' || c == '"' || c == '\\' || c == '<' || c == '>' || c == ';' || c == '\r' || c == '\n')
						{
							needsQuotes = true;
							break;
						}
					}
				}

				if (!needsQuotes)
					return s;

				return "\"" + s.Replace("\"", "\"\"") + "\"";
			}

			internal static string GetShortName(string oid)
			{
				switch (oid)
				{
					case "2.5.4.3": return "CN";
					case "2.5.4.4": return "SN";
					case "2.5.4.5": return "SERIALNUMBER";
					case "2.5.4.6": return "C";
					case "2.5.4.7": return "L";
					case "2.5.4.8": return "S";
					case "2.5.4.9": return "STREET";
					case "2.5.4.10": return "O";
					case "2.5.4.11": return "OU";
					case "2.5.4.12": return "T";
					case "2.5.4.42": return "G";
					case "2.5.4.43": return "I";
					case "1.2.840.113549.1.9.1": return "E";
					case "0.9.2342.19200300.100.1.1": return "UID";
					case "0.9.2342.19200300.100.1.25": return "DC";
					default: return null;
				}
			}
		}
	}
}
