namespace Rebex.Net
{
	/// <summary>
	/// TLS 1.3 signature scheme, valued by its two-byte wire code (RFC 8446, 4.2.3).
	/// </summary>
	public enum TlsSignatureScheme13 : ushort
	{
		/// <summary>RSASSA-PKCS1-v1_5 with SHA-1 (legacy).</summary>
		rsa_pkcs1_sha1 = 0x0201,

		/// <summary>ECDSA with SHA-1 (legacy).</summary>
		ecdsa_sha1 = 0x0203,

		/// <summary>RSASSA-PKCS1-v1_5 with SHA-256.</summary>
		rsa_pkcs1_sha256 = 0x0401,

		/// <summary>ECDSA on secp256r1 with SHA-256.</summary>
		ecdsa_secp256r1_sha256 = 0x0403,

		/// <summary>RSASSA-PKCS1-v1_5 with SHA-384.</summary>
		rsa_pkcs1_sha384 = 0x0501,

		/// <summary>ECDSA on secp384r1 with SHA-384.</summary>
		ecdsa_secp384r1_sha384 = 0x0503,

		/// <summary>RSASSA-PKCS1-v1_5 with SHA-512.</summary>
		rsa_pkcs1_sha512 = 0x0601,

		/// <summary>ECDSA on secp521r1 with SHA-512.</summary>
		ecdsa_secp521r1_sha512 = 0x0603,

		/// <summary>RSASSA-PSS with SHA-256, rsaEncryption key.</summary>
		rsa_pss_rsae_sha256 = 0x0804,

		/// <summary>RSASSA-PSS with SHA-384, rsaEncryption key.</summary>
		rsa_pss_rsae_sha384 = 0x0805,

		/// <summary>RSASSA-PSS with SHA-512, rsaEncryption key.</summary>
		rsa_pss_rsae_sha512 = 0x0806,

		/// <summary>EdDSA on Ed25519.</summary>
		ed25519 = 0x0807,

		/// <summary>EdDSA on Ed448.</summary>
		ed448 = 0x0808,

		/// <summary>RSASSA-PSS with SHA-256, RSASSA-PSS key.</summary>
		rsa_pss_pss_sha256 = 0x0809,

		/// <summary>RSASSA-PSS with SHA-384, RSASSA-PSS key.</summary>
		rsa_pss_pss_sha384 = 0x080A,

		/// <summary>RSASSA-PSS with SHA-512, RSASSA-PSS key.</summary>
		rsa_pss_pss_sha512 = 0x080B,

		/// <summary>Start of the private use range.</summary>
		private_use = 0xFE00,
	}
}
