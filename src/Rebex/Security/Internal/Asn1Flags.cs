namespace Rebex.Security.Internal
{
	/// <summary>
	/// Describes how an ASN.1 element built through <see cref="Asn1ElementBuilder"/> is tagged.
	/// </summary>
	internal enum Asn1Flags
	{
		/// <summary>Nothing special: the element's own tag.</summary>
		None = 0,

		/// <summary>A universal SEQUENCE OF.</summary>
		SequenceOf = 1,

		/// <summary>The SEQUENCE OF Extension of a certificate (RFC 5280).</summary>
		SequenceOfExtensions = 2,

		/// <summary>A SEQUENCE OF inside an explicit context tag.</summary>
		ExplicitSequenceOf = 3,

		/// <summary>A SEQUENCE OF under an implicit context tag.</summary>
		ImplicitSequenceOf = 4,
	}
}
