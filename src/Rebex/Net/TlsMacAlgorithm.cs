namespace Rebex.Net
{
	/// <summary>
	/// Record MAC algorithm of a TLS cipher.
	/// </summary>
	public enum TlsMacAlgorithm
	{
		/// <summary>No separate MAC (AEAD ciphers).</summary>
		None = 0,
	}
}
