namespace Rebex.Security.Internal
{
	/// <summary>
	/// Receives an ASN.1 element while <see cref="BerDecoder"/> decodes it: each child element is
	/// announced through AddNewElement. A builder that takes the content octets of a primitive
	/// element also implements IAsn1Object, whose AppendData receives them.
	/// </summary>
	internal interface Asn1ElementBuilder
	{
		/// <summary>
		/// Announces a child element: tag is the universal tag number, or the context index
		/// (0x10000 + number) for other classes. Returns the builder that receives the child, or
		/// null to skip it.
		/// </summary>
		Asn1ElementBuilder AddNewElement(Asn1Flags flags, bool constructed, int tag);
	}
}
