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
	/// 0x10000 plus the tag number for context-specific ones.
	/// </remarks>
	internal interface IAsn1
	{
		void Accept(Asn1NestingMode mode, bool isProtected, int tagNumber);

		IAsn1 ResolveObject(Asn1NestingMode mode, bool isProtected, int tagNumber);

		void OnDecoded(byte[] data, int index, int length);

		void ComposeOut();

		void Explode(Asn1Tamer target);
	}
}
