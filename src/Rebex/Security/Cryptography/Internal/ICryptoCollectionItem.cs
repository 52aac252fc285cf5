using Rebex.Asn1;

namespace Rebex.Security.Cryptography.Internal
{
	/// <summary>
	/// An object that the ASN.1 decoder fills from one encoded element and that writes itself
	/// through <see cref="Asn1Writer"/>.
	/// </summary>
	/// <remarks>
	/// Decoding calls InitializeDecoding with the element's tag, then CreateDecodingItem for each
	/// nested element of a constructed element (or DecodeContent with the contents of a primitive
	/// one), then EndDecoding. The tag value is the element's position for universal tags and
	/// 0x10000 plus the tag number for context-specific ones; InitializeDecoding gets the same
	/// value. A collection derived from CryptographicCollection implements only
	/// CreateDecodingItem; its other members fall back to the collection's own
	/// <see cref="Asn1CryptoMethods"/> implementation.
	/// </remarks>
	internal interface ICryptoCollectionItem
	{
		void InitializeDecoding(Asn1Tag expectedTag, bool isCriticalTag, int tagValue)
		{
			AsCollection(this).ConsumeChildElement(expectedTag, isCriticalTag, tagValue);
		}

		ICryptoCollectionItem CreateDecodingItem(Asn1Tag expectedTag, bool isCriticalTag, int tagValue);

		void DecodeContent(byte[] buffer, int offset, int length)
		{
			AsCollection(this).ConsumeChildContent(buffer, offset, length);
		}

		void EndDecoding()
		{
			AsCollection(this).SavedChildrenParsed();
		}

		void Encode(Asn1Writer writer)
		{
			AsCollection(this).DerWrite(new DerWriter(writer.Output));
		}

		private static Asn1CryptoMethods AsCollection(ICryptoCollectionItem value)
		{
			Asn1CryptoMethods methods = value as Asn1CryptoMethods;
			if (methods == null)
				throw new System.NotSupportedException("The type " + value.GetType().Name + " does not implement ICryptoCollectionItem fully.");

			return methods;
		}
	}
}
