namespace galnovex
{
	/// <summary>
	/// Kind of an OCSP certificate status, valued by its CHOICE tag (RFC 6960, 4.2.1).
	/// </summary>
	internal enum CertStatusType
	{
		/// <summary>revoked [1].</summary>
		Revoked = 1,
	}
}
