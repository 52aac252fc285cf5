using Rebex.Internal;

namespace Asn1Internal
{
	/// <summary>
	/// An object that Asn1Decoder fills from one encoded ASN.1 element and that writes itself back
	/// through Asn1Writer.
	/// </summary>
	/// <remarks>
	/// Decoding calls Initialize with the element's tag, then GetChild for each nested element of
	/// a constructed element (or AppendData with the contents of a primitive one), then Finish.
	/// The index given to GetChild is the element's position for universal tags; for a
	/// context-specific tag it is 0x10000 plus the tag number, for an application tag 0x20000 plus
	/// the number and for a private tag 0x30000 plus the number. Initialize gets the same index
	/// as the GetChild call that returned the object; the outermost element gets 0, or the class
	/// offset plus the tag number when it is tagged.
	/// </remarks>
	internal interface IAsn1Object
	{
		void Initialize(Asn1Tag tag, bool constructed, int index);

		IAsn1Object GetChild(Asn1Tag tag, bool constructed, int index);

		void AppendData(byte[] buffer, int offset, int count);

		void Finish();

		void Encode(Asn1Writer writer);
	}
}
