using Asn1Internal;

namespace Rebex.Security.Cryptography.Internal
{
	/// <summary>
	/// An ASN.1 OCTET STRING for <see cref="ICryptoCollectionItem"/> users. It decodes and encodes as
	/// Asn1Internal.Asn1OctetString does.
	/// </summary>
	internal class Asn1OctetString : global::Asn1Internal.Asn1OctetString, ICryptoCollectionItem
	{
		public Asn1OctetString()
		{
		}

		/// <summary>
		/// Creates an OCTET STRING holding a copy of the given value.
		/// </summary>
		public Asn1OctetString(byte[] value)
			: base(value, true)
		{
		}

		void ICryptoCollectionItem.InitializeDecoding(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			((IAsn1Object)this).Initialize((Rebex.Internal.Asn1Tag)(int)expectedTag, isCriticalTag, tagValue);
		}

		/// <summary>
		/// The segments of a constructed OCTET STRING are appended to this same object.
		/// </summary>
		ICryptoCollectionItem ICryptoCollectionItem.CreateDecodingItem(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			return this;
		}

		void ICryptoCollectionItem.DecodeContent(byte[] buffer, int offset, int length)
		{
			((IAsn1Object)this).AppendData(buffer, offset, length);
		}

		void ICryptoCollectionItem.EndDecoding()
		{
			((IAsn1Object)this).Finish();
		}

		void ICryptoCollectionItem.Encode(Asn1Writer writer)
		{
			((IAsn1Object)this).Encode(writer.Output);
		}
	}
}
