namespace galnovex
{
	/// <summary>
	/// Alternatives of the OCSP CertStatus CHOICE (RFC 6960, section 4.2.1); each value is the
	/// context tag number of its alternative.
	/// </summary>
	internal enum CertStatusType
	{
		Good = 0,
		Revoked = 1,
		Unknown = 2,
	}
}
