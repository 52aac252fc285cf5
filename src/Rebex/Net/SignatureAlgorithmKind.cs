namespace Rebex.Net
{
	/// <summary>
	/// Signature algorithm offered in TLS 1.2, valued by its hash and signature bytes (RFC 5246, 7.4.1.4.1).
	/// </summary>
	public enum SignatureAlgorithmKind
	{
		/// <summary>RSA with SHA-1.</summary>
		RsaSha1 = 0x0201,

		/// <summary>DSA with SHA-1.</summary>
		DsaSha1 = 0x0202,

		/// <summary>ECDSA with SHA-1.</summary>
		EcdsaSha1 = 0x0203,

		/// <summary>RSA with SHA-256.</summary>
		RsaSha256 = 0x0401,

		/// <summary>ECDSA with SHA-256.</summary>
		EcdsaSha256 = 0x0403,

		/// <summary>RSA with SHA-384.</summary>
		RsaSha384 = 0x0501,

		/// <summary>ECDSA with SHA-384.</summary>
		EcdsaSha384 = 0x0503,

		/// <summary>RSA with SHA-512.</summary>
		RsaSha512 = 0x0601,

		/// <summary>ECDSA with SHA-512.</summary>
		EcdsaSha512 = 0x0603,

		/// <summary>Ed25519.</summary>
		Ed25519 = 0x0807,
	}
}
