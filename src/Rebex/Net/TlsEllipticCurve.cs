using System;

namespace Rebex.Net
{
	/// <summary>
	/// Set of elliptic curves allowed for ECDHE key exchange and ECDSA keys in TLS.
	/// </summary>
	[Flags]
	public enum TlsEllipticCurve
	{
		/// <summary>No curve.</summary>
		None = 0,

		/// <summary>NIST P-256 (secp256r1).</summary>
		NistP256 = 1,

		/// <summary>NIST P-384 (secp384r1).</summary>
		NistP384 = 2,

		/// <summary>NIST P-521 (secp521r1).</summary>
		NistP521 = 4,

		/// <summary>Brainpool P-256 r1.</summary>
		BrainpoolP256R1 = 8,

		/// <summary>Brainpool P-384 r1.</summary>
		BrainpoolP384R1 = 16,

		/// <summary>Brainpool P-512 r1.</summary>
		BrainpoolP512R1 = 32,

		/// <summary>Curve25519 (X25519 key exchange).</summary>
		Curve25519 = 64,

		/// <summary>All the curves above.</summary>
		All = NistP256 | NistP384 | NistP521 | BrainpoolP256R1 | BrainpoolP384R1 | BrainpoolP512R1 | Curve25519,
	}
}
