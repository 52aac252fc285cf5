namespace Rebex.Net
{
	/// <summary>
	/// Verdict on a peer certificate.
	/// </summary>
	public enum TlsCertificateAcceptance
	{
		/// <summary>The certificate is accepted.</summary>
		Accepted = 0,

		/// <summary>Same value as <see cref="Accepted"/>.</summary>
		Accept = Accepted,

		/// <summary>The certificate is corrupt or its signature does not verify.</summary>
		Bad = 1,

		/// <summary>The certificate is of an unsupported type.</summary>
		Unsupported = 2,

		/// <summary>The certificate was revoked.</summary>
		Revoked = 3,

		/// <summary>The certificate is expired or not yet valid.</summary>
		Expired = 4,

		/// <summary>The issuing authority is not trusted.</summary>
		UnknownAuthority = 5,

		/// <summary>The certificate does not name the server.</summary>
		CommonNameMismatch = 6,

		/// <summary>The revocation status could not be determined.</summary>
		RevocationCheckFailed = 7,

		/// <summary>The certificate is signed with an unsupported algorithm.</summary>
		UnsupportedSignatureAlgorithm = 8,
	}
}
