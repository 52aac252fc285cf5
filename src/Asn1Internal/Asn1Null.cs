using System.Security.Cryptography;
using Rebex.Internal;

namespace Asn1Internal
{
	/// <summary>
	/// The ASN.1 NULL value, which has empty contents.
	/// </summary>
	internal class Asn1Null : IAsn1Object
	{
		private int length;

		public Asn1Null()
		{
		}

		/// <summary>
		/// Returns the DER encoding of NULL: tag 05 and length 00.
		/// </summary>
		public byte[] GetEncoded()
		{
			return Asn1Writer.Encode(this);
		}

		void IAsn1Object.Initialize(Asn1Tag tag, bool constructed, int index)
		{
			Asn1Decoder.CheckTag(Asn1Tag.Null, tag, constructed);
			this.length = 0;
		}

		IAsn1Object IAsn1Object.GetChild(Asn1Tag tag, bool constructed, int index)
		{
			return null;
		}

		void IAsn1Object.AppendData(byte[] buffer, int offset, int count)
		{
			this.length += count;
		}

		void IAsn1Object.Finish()
		{
			if (this.length != 0)
				throw new CryptographicException("ASN.1 NULL must have empty contents.");
		}

		public void Encode(Asn1Writer writer)
		{
			writer.WritePrimitive(Asn1Tag.Null, new byte[0], 0, 0);
		}
	}
}
