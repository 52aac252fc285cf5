using System;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Elliptic curves known by their object identifiers.
	/// </summary>
	internal static class EccCurve
	{
		/// <summary>
		/// Object identifiers of the named curves.
		/// </summary>
		internal static class NamedCurves
		{
			/// <summary>NIST P-256.</summary>
			public const string secP256r1 = "1.2.840.10045.3.1.7";

			/// <summary>NIST P-384.</summary>
			public const string secP384r1 = "1.3.132.0.34";

			/// <summary>NIST P-521.</summary>
			public const string secP521r1 = "1.3.132.0.35";

			/// <summary>Curve25519 for key agreement (X25519).</summary>
			public const string curve25519 = "1.3.101.110";
		}
	}
}
