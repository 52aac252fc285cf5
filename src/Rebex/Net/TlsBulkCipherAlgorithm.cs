namespace Rebex.Net
{
	/// <summary>
	/// Bulk encryption algorithm of a TLS cipher.
	/// </summary>
	public enum TlsBulkCipherAlgorithm
	{
		/// <summary>No encryption.</summary>
		None = 0,

		/// <summary>AES.</summary>
		AES = 1,

		/// <summary>ChaCha20-Poly1305.</summary>
		Chacha20Poly1305 = 2,
	}
}
