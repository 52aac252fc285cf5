namespace Rebex.Net.Tls13
{
	/// <summary>
	/// TLS 1.3 cipher suite, valued by its two-byte wire code (RFC 8446, B.4).
	/// </summary>
	public enum StandardCipherSuite : ushort
	{
		/// <summary>AES-128-GCM with SHA-256.</summary>
		TLS_AES_128_GCM_SHA256 = 0x1301,

		/// <summary>AES-256-GCM with SHA-384.</summary>
		TLS_AES_256_GCM_SHA384 = 0x1302,

		/// <summary>ChaCha20-Poly1305 with SHA-256.</summary>
		TLS_CHACHA20_POLY1305_SHA256 = 0x1303,

		/// <summary>AES-128-CCM with SHA-256.</summary>
		TLS_AES_128_CCM_SHA256 = 0x1304,

		/// <summary>AES-128-CCM with an 8-byte tag and SHA-256.</summary>
		TLS_AES_128_CCM_8_SHA256 = 0x1305,
	}
}
