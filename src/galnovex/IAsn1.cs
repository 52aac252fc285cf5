using Rebex.Asn1;

namespace galnovex
{
	/// <summary>
	/// An object that Asn1Decoder fills from one encoded ASN.1 element and that writes itself out
	/// through Asn1Tamer.
	/// </summary>
	/// <remarks>
	/// Decoding calls Accept with the element's tag, then ResolveObject for each nested element of
	/// a constructed element (or OnDecoded with the contents of a primitive one), then ComposeOut.
	/// The tag number given to ResolveObject is the element's position for universal tags and
	/// 0x10000 plus the tag number for context-specific ones; Accept gets the same number.
	/// A collection derived from Rebex.Security.Cryptography.CryptographicCollection implements
	/// only ResolveObject; its other members fall back to the collection's own
	/// <see cref="Asn1CryptoMethods"/> implementation.
	/// </remarks>
	internal interface IAsn1
	{
		void Accept(Asn1NestingMode mode, bool isProtected, int tagNumber)
		{
			AsCollection(this).ConsumeChildElement(mode, isProtected, tagNumber);
		}

		IAsn1 ResolveObject(Asn1NestingMode mode, bool isProtected, int tagNumber);

		void OnDecoded(byte[] data, int index, int length)
		{
			AsCollection(this).ConsumeChildContent(data, index, length);
		}

		void ComposeOut()
		{
			AsCollection(this).SavedChildrenParsed();
		}

		void Explode(Asn1Tamer target)
		{
			AsCollection(this).DerWrite(new DerWriter(target.Writer));
		}

		private static Asn1CryptoMethods AsCollection(IAsn1 value)
		{
			Asn1CryptoMethods methods = value as Asn1CryptoMethods;
			if (methods == null)
				throw new System.NotSupportedException("The type " + value.GetType().Name + " does not implement IAsn1 fully.");

			return methods;
		}
	}
}
