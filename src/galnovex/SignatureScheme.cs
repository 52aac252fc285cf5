namespace galnovex
{
	/// <summary>
	/// Signature scheme parsed from its name, valued by its two-byte TLS wire code (RFC 8446, 4.2.3).
	/// </summary>
	internal enum SignatureScheme : ushort
	{
		/// <summary>rsa_pkcs1_sha1 (legacy).</summary>
		RSA_PKCS1_SHA1 = 0x0201,

		/// <summary>dsa_sha1 (TLS 1.2 only).</summary>
		DSA_SHA1_LEGACY = 0x0202,

		/// <summary>ecdsa_sha1 (legacy).</summary>
		ECDSA_SHA1 = 0x0203,

		/// <summary>rsa_pkcs1_sha256.</summary>
		RSA_PKCS1_SHA256 = 0x0401,

		/// <summary>ecdsa_secp256r1_sha256.</summary>
		ECDSA_SECP256R1_SHA256 = 0x0403,

		/// <summary>rsa_pkcs1_sha384.</summary>
		RSA_PKCS1_SHA384 = 0x0501,

		/// <summary>ecdsa_secp384r1_sha384.</summary>
		ECDSA_SECP384R1_SHA384 = 0x0503,

		/// <summary>rsa_pkcs1_sha512.</summary>
		RSA_PKCS1_SHA512 = 0x0601,

		/// <summary>ecdsa_secp521r1_sha512.</summary>
		ECDSA_SECP521R1_SHA512 = 0x0603,

		/// <summary>ed25519.</summary>
		ED25519 = 0x0807,

		/// <summary>ed448.</summary>
		ED448 = 0x0808,
	}
}
