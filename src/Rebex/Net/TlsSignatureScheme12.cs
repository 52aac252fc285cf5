namespace Rebex.Net
{
	/// <summary>
	/// TLS 1.2 signature and hash algorithm pair, valued by its two-byte wire code (RFC 5246, 7.4.1.4.1).
	/// </summary>
	public enum TlsSignatureScheme12 : ushort
	{
		/// <summary>RSA with SHA-1.</summary>
		Rsa_pkcs1_sha1 = 0x0201,

		/// <summary>DSA with SHA-1.</summary>
		Dsa_sha1 = 0x0202,

		/// <summary>ECDSA with SHA-1.</summary>
		Ecdsa_sha1 = 0x0203,

		/// <summary>RSA with SHA-256.</summary>
		Rsa_pkcs1_sha256 = 0x0401,

		/// <summary>ECDSA with SHA-256.</summary>
		Ecdsa_secp256r1_sha256 = 0x0403,

		/// <summary>RSA with SHA-384.</summary>
		Rsa_pkcs1_sha384 = 0x0501,

		/// <summary>ECDSA with SHA-384.</summary>
		Ecdsa_secp384r1_sha384 = 0x0503,

		/// <summary>RSA with SHA-512.</summary>
		Rsa_pkcs1_sha512 = 0x0601,

		/// <summary>ECDSA with SHA-512.</summary>
		Ecdsa_secp521r1_sha512 = 0x0603,

		/// <summary>Ed25519 (RFC 8422).</summary>
		Ed25519 = 0x0807,

		/// <summary>Ed448 (RFC 8422).</summary>
		Ed448 = 0x0808,
	}
}
