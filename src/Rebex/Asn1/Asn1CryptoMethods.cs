namespace Rebex.Asn1
{
	/// <summary>
	/// An object that the ASN.1 decoder fills from one element and that writes itself back as DER.
	/// </summary>
	/// <remarks>
	/// Decoding calls ConsumeChildElement with the element's tag and form, then ParseChildElement
	/// for each nested element of a constructed element (or ConsumeChildContent with the contents
	/// of a primitive one), then SavedChildrenParsed. The third argument follows
	/// Asn1Internal.IAsn1Object: the element's position in its parent or, for a tagged element,
	/// 0x10000 plus the context-specific tag number.
	/// </remarks>
	internal interface Asn1CryptoMethods
	{
		void ConsumeChildElement(Asn1Element child, bool explicitInUse, int explicitToken);

		Asn1CryptoMethods ParseChildElement(Asn1Element child, bool explicitInUse, int explicitToken);

		void ConsumeChildContent(byte[] content, int pos, int len);

		void SavedChildrenParsed();

		void DerWrite(DerWriter wr);
	}
}
