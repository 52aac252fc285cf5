namespace Rebex.Net
{
	/// <summary>
	/// Key exchange algorithm of a TLS cipher.
	/// </summary>
	public enum TlsKeyExchangeAlgorithm
	{
		/// <summary>No key exchange, or an unknown one.</summary>
		None = 0,

		/// <summary>Ephemeral finite field Diffie-Hellman.</summary>
		DHE = 1,

		/// <summary>Ephemeral elliptic curve Diffie-Hellman.</summary>
		ECDHE = 2,

		/// <summary>RSA key transport: the client encrypts the pre-master secret with the server's key.</summary>
		RSA = 3,
	}
}
