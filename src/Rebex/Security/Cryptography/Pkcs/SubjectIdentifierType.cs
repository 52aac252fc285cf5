namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Specifies how a <see cref="SubjectIdentifier"/> identifies a certificate or key.
	/// </summary>
	public enum SubjectIdentifierType
	{
		/// <summary>By the issuer name and serial number of the certificate.</summary>
		IssuerAndSerialNumber = 1,

		/// <summary>By the subject key identifier of the certificate.</summary>
		SubjectKeyIdentifier = 2,

		/// <summary>By the originator's public key itself.</summary>
		OriginatorKey = 3,
	}
}
