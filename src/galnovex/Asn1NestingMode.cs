namespace galnovex
{
	/// <summary>
	/// ASN.1 tags as the IAsn1 objects see them. Universal tags have their tag number as value;
	/// the negative values stand for the other tag classes, as in Rebex.Internal.Asn1Tag.
	/// </summary>
	internal enum Asn1NestingMode : int
	{
		Private = -4,
		Application = -3,
		ContextSpecific = -2,
		BitString = 3,
		Null = 5,
		Enumerated = 10,
		Sequence = 16,
		UtcTime = 23,
		GeneralizedTime = 24,
	}
}
