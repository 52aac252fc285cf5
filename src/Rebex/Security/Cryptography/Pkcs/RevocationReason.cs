namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Reason for revoking a certificate (the CRLReason of RFC 5280, section 5.3.1).
	/// </summary>
	public enum RevocationReason
	{
		/// <summary>No reason given.</summary>
		Unspecified = 0,

		/// <summary>The private key of the certificate was compromised.</summary>
		KeyCompromise = 1,

		/// <summary>The key of the issuing authority was compromised.</summary>
		CACompromise = 2,

		/// <summary>The subject's name or other information changed.</summary>
		AffiliationChanged = 3,

		/// <summary>The certificate was replaced.</summary>
		Superseded = 4,

		/// <summary>The certificate is no longer needed.</summary>
		CessationOfOperation = 5,

		/// <summary>The certificate is on hold.</summary>
		CertificateHold = 6,

		/// <summary>The certificate was released from hold (delta CRLs only).</summary>
		RemoveFromCrl = 8,

		/// <summary>A privilege granted by the certificate was withdrawn.</summary>
		PrivilegeWithdrawn = 9,

		/// <summary>The key of the attribute authority was compromised.</summary>
		AACompromise = 10,
	}
}
