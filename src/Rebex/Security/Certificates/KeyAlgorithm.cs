namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Algorithm of a certificate or private key.
	/// </summary>
	public enum KeyAlgorithm
	{
		/// <summary>An algorithm not supported here, or not yet known.</summary>
		Unsupported = 0,

		/// <summary>RSA.</summary>
		RSA = 1,

		/// <summary>DSA.</summary>
		DSA = 2,

		/// <summary>Elliptic curve DSA.</summary>
		ECDsa = 3,

		/// <summary>Ed25519.</summary>
		ED25519 = 4,
	}
}
