/*
 * A list of general names (RFC 5280, 4.2.1.6) decoded and written as owhmv nodes. Every name is
 * kept as its encoding, an element tagged [kind]: names of a string kind are read back as
 * IA5String text, a directory name as a DistinguishedName and an IP address from its octets.
 */
using System;
using System.Collections.Generic;
using System.Formats.Asn1;
using System.Net;
using Rebex.Security.Certificates;

namespace galnovex
{
	internal class tunzb : Rebex.Security.Cryptography.CryptographicCollection<hpylg>, owhmv
	{
		internal tunzb()
			: base(impwc.nrdnv)
		{
		}

		owhmv owhmv.tbfyx(impwc tag, bool constructed, int index)
		{
			var item = new hpylg();
			somri.Add(item);

			return item;
		}

		/// <summary>
		/// Adds a name of a string kind, such as a URI, as an IA5String under the implicit tag [kind].
		/// </summary>
		public void trzfr(string value, ndtpd kind)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			AsnWriter writer = new AsnWriter(AsnEncodingRules.DER);
			writer.WriteCharacterString(UniversalTagNumber.IA5String, value, ContextTag(kind, false));
			Add(new hpylg(writer.Encode()));
		}

		/// <summary>
		/// Returns the text of every name of the given string kind, in list order.
		/// </summary>
		public string[] pgqap(ndtpd kind)
		{
			System.Formats.Asn1.Asn1Tag tag = ContextTag(kind, false);
			List<string> result = new List<string>();
			foreach (hpylg item in this)
			{
				AsnReader reader = new AsnReader(item.qkwyu, AsnEncodingRules.BER);
				if (reader.PeekTag() == tag)
					result.Add(reader.ReadCharacterString(UniversalTagNumber.IA5String, tag));
			}
			return result.ToArray();
		}

		/// <summary>
		/// Returns every directory name; the tag [4] is explicit, as the Name it holds is a CHOICE.
		/// </summary>
		public DistinguishedName[] pvizl()
		{
			System.Formats.Asn1.Asn1Tag tag = ContextTag(ndtpd.qhmwb, true);
			List<DistinguishedName> result = new List<DistinguishedName>();
			foreach (hpylg item in this)
			{
				AsnReader reader = new AsnReader(item.qkwyu, AsnEncodingRules.BER);
				if (reader.PeekTag() == tag)
					result.Add(new DistinguishedName(reader.ReadSequence(tag).ReadEncodedValue().ToArray()));
			}
			return result.ToArray();
		}

		/// <summary>
		/// Returns every IP address name; only IPv4 and IPv6 lengths (4 or 16 octets) are taken.
		/// </summary>
		public IPAddress[] yscwm()
		{
			System.Formats.Asn1.Asn1Tag tag = ContextTag(ndtpd.prslu, false);
			List<IPAddress> result = new List<IPAddress>();
			foreach (hpylg item in this)
			{
				AsnReader reader = new AsnReader(item.qkwyu, AsnEncodingRules.BER);
				if (reader.PeekTag() != tag)
					continue;
				byte[] address = reader.ReadOctetString(tag);
				if (address.Length == 4 || address.Length == 16)
					result.Add(new IPAddress(address));
			}
			return result.ToArray();
		}

		private static System.Formats.Asn1.Asn1Tag ContextTag(ndtpd kind, bool constructed)
		{
			return new System.Formats.Asn1.Asn1Tag(TagClass.ContextSpecific, (int)kind, constructed);
		}
	}
}
