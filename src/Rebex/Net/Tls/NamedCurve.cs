namespace Rebex.Net.Tls
{
	/// <summary>
	/// Elliptic curve of TLS 1.0-1.2, valued by its named curve code (RFC 8422, RFC 7027).
	/// </summary>
	public enum NamedCurve : ushort
	{
		/// <summary>secp256r1.</summary>
		NistP256 = 23,

		/// <summary>secp384r1.</summary>
		NistP384 = 24,

		/// <summary>secp521r1.</summary>
		NistP521 = 25,

		/// <summary>brainpoolP256r1.</summary>
		BrainpoolP256R1 = 26,

		/// <summary>brainpoolP384r1.</summary>
		BrainpoolP384R1 = 27,

		/// <summary>brainpoolP512r1.</summary>
		BrainpoolP512R1 = 28,

		/// <summary>X25519.</summary>
		X25519 = 29,
	}
}
