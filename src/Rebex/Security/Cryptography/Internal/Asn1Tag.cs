namespace Rebex.Security.Cryptography.Internal
{
	/// <summary>
	/// ASN.1 tags as the <see cref="ICryptoCollectionItem"/> objects see them. Universal tags have
	/// their tag number as value, as in Rebex.Internal.Asn1Tag; the negative values stand for the
	/// other tag classes and for the markers Choice (any tag, the alternative is chosen from the
	/// tag value) and None (no tag at all).
	/// </summary>
	internal enum Asn1Tag : int
	{
		None = -6,
		Choice = -5,
		Private = -4,
		Application = -3,
		ContextSpecific = -2,
		Integer = 2,
		BitString = 3,
		OctetString = 4,
		ObjectIdentifier = 6,
		Utf8String = 12,
		Sequence = 16,
		PrintableString = 19,
		T61String = 20,
		IA5String = 22,
		VisibleString = 26,
		UniversalString = 28,
		BmpString = 30,
	}
}
