/*
 * The text of an encoded distinguished name attribute value; mzwim is null when the value is not
 * one of the string types or cannot be read.
 */
using System.Formats.Asn1;
using Rebex.Security.Certificates;

namespace galnovex
{
	internal class ivqii
	{
		private string text;

		public string mzwim
		{
			get { return text; }
		}

		public static ivqii drfut(byte[] encodedValue)
		{
			ivqii result = new ivqii();
			try
			{
				System.Formats.Asn1.Asn1Tag tag = new AsnReader(encodedValue, AsnEncodingRules.BER).PeekTag();
				result.text = DistinguishedName.Attribute.DecodeString(tag, encodedValue);
			}
			catch (AsnContentException)
			{
				result.text = null;
			}
			return result;
		}
	}
}
