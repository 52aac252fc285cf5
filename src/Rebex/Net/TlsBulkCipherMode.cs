namespace Rebex.Net
{
	/// <summary>
	/// Mode of the bulk cipher of a TLS cipher.
	/// </summary>
	public enum TlsBulkCipherMode
	{
		/// <summary>No mode.</summary>
		None = 0,

		/// <summary>Galois/counter mode (AEAD).</summary>
		GCM = 1,

		/// <summary>Cipher block chaining with a separate record MAC.</summary>
		CBC = 2,
	}
}
