namespace Rebex.Security.Certificates
{
	/// <summary>
	/// The certificate property a store search compares.
	/// </summary>
	public enum CertificateFindType
	{
		/// <summary>The value is the subject key identifier (byte array) of the certificate.</summary>
		SubjectKeyIdentifier,
	}
}
