namespace Rebex.Net
{
	/// <summary>
	/// Record MAC algorithm of a TLS cipher.
	/// </summary>
	public enum TlsMacAlgorithm
	{
		/// <summary>No separate MAC (AEAD ciphers).</summary>
		None = 0,

		/// <summary>HMAC-SHA1.</summary>
		SHA1 = 1,

		/// <summary>HMAC-SHA256.</summary>
		SHA256 = 2,

		/// <summary>HMAC-SHA384.</summary>
		SHA384 = 3,
	}
}
