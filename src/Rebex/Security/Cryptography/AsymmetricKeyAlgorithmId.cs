namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Identifies an asymmetric key algorithm.
	/// </summary>
	public enum AsymmetricKeyAlgorithmId
	{
		/// <summary>RSA.</summary>
		RSA = 0,

		/// <summary>DSA.</summary>
		DSA = 1,

		/// <summary>Finite-field Diffie-Hellman.</summary>
		DiffieHellman = 2,

		/// <summary>Elliptic curve Diffie-Hellman.</summary>
		ECDH = 3,

		/// <summary>Elliptic curve DSA.</summary>
		ECDsa = 4,

		/// <summary>Edwards-curve DSA.</summary>
		EdDsa = 5,
	}
}
