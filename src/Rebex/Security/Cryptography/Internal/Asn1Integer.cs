using Asn1Internal;

namespace Rebex.Security.Cryptography.Internal
{
	/// <summary>
	/// An ASN.1 INTEGER for <see cref="ICryptoCollectionItem"/> users. It decodes and encodes as
	/// Asn1Internal.Asn1Integer does.
	/// </summary>
	internal class Asn1Integer : global::Asn1Internal.Asn1Integer, ICryptoCollectionItem
	{
		public Asn1Integer()
		{
		}

		/// <summary>
		/// Creates an INTEGER from its two's complement big-endian octets, such as a certificate
		/// serial number.
		/// </summary>
		public Asn1Integer(byte[] number)
			: base(number, true)
		{
		}

		void ICryptoCollectionItem.InitializeDecoding(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			((IAsn1Object)this).Initialize((Rebex.Internal.Asn1Tag)(int)expectedTag, isCriticalTag, tagValue);
		}

		ICryptoCollectionItem ICryptoCollectionItem.CreateDecodingItem(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			return null;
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
