namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Outcome of a certificate revocation check.
	/// </summary>
	public enum RevocationCheckStatus
	{
		/// <summary>The certificate is revoked.</summary>
		Revoked = 1,
	}
}
