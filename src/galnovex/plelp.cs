/*
 * Elliptic curves of TLS 1.0-1.2: what a named curve code stands for (its TlsEllipticCurve flag,
 * OID, description and field size) and whether a curve can be used for a protocol version.
 */
using System;
using Rebex.Net;
using Rebex.Security.Cryptography;

namespace galnovex
{
	internal static class plelp
	{
		/// <summary>
		/// Size is the byte length of a field element; P-521 needs 66 bytes because 521 bits round
		/// up. Unknown curves return false with None, null strings and size 0.
		/// </summary>
		public static bool lvekb(oirzl curve, out TlsEllipticCurve ellipticCurve, out string oid, out string description, out int size)
		{
			switch (curve)
			{
				case oirzl.elpjz:
					ellipticCurve = TlsEllipticCurve.NistP256;
					oid = "1.2.840.10045.3.1.7";
					description = "NIST P-256 curve";
					size = 32;
					return true;
				case oirzl.riwuj:
					ellipticCurve = TlsEllipticCurve.NistP384;
					oid = "1.3.132.0.34";
					size = 48;
					description = "NIST P-384 curve";
					return true;
				case oirzl.hbinz:
					ellipticCurve = TlsEllipticCurve.NistP521;
					oid = "1.3.132.0.35";
					size = 66;
					description = "NIST P-521 curve";
					return true;
				case oirzl.ewnwq:
					ellipticCurve = TlsEllipticCurve.BrainpoolP256R1;
					oid = "1.3.36.3.3.2.8.1.1.7";
					description = "Brainpool P-256 R1 curve";
					size = 32;
					return true;
				case oirzl.oglcn:
					ellipticCurve = TlsEllipticCurve.BrainpoolP384R1;
					oid = "1.3.36.3.3.2.8.1.1.11";
					size = 48;
					description = "Brainpool P-384 R1 curve";
					return true;
				case oirzl.ccwtr:
					ellipticCurve = TlsEllipticCurve.BrainpoolP512R1;
					oid = "1.3.36.3.3.2.8.1.1.13";
					size = 64;
					description = "Brainpool P-512 R1 curve";
					return true;
				case oirzl.mocll:
					ellipticCurve = TlsEllipticCurve.Curve25519;
					// Not a dotted OID; this name is what qqned passes to the
					// availability lookup.
					oid = "curve25519";
					size = 32;
					description = "Curve 25519";
					return true;
				default:
					ellipticCurve = TlsEllipticCurve.None;
					oid = null;
					size = 0;
					description = null;
					return false;
			}
		}

		/// <summary>
		/// Availability is taken from the ECDH algorithm for the given OID. Partly supported
		/// curves count as available only on Windows NT. They are always available from version 6.1
		/// on. On older versions they are available for every protocol except TLS 1.2.
		/// </summary>
		public static bool qqned(TlsProtocol protocol, TlsEllipticCurve curve, string oid)
		{
			xzdhc availability = AsymmetricKeyAlgorithm.wegnf(AsymmetricKeyAlgorithmId.ECDH, oid, 0);
			switch (availability)
			{
				case xzdhc.omefq:
					return true;
				case xzdhc.jevba:
					{
						if (Environment.OSVersion.Platform != PlatformID.Win32NT)
						{
							return false;
						}
						Version version = Environment.OSVersion.Version;
						if (version.Major > 6)
						{
							return true;
						}
						if (version.Major == 6 && version.Minor >= 1)
						{
							return true;
						}
						return protocol != TlsProtocol.TLS12;
					}
				default:
					return false;
			}
		}
	}
}
