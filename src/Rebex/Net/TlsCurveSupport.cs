using System;
using Rebex.Security.Cryptography;

namespace Rebex.Net
{
	/// <summary>
	/// Tells whether an elliptic curve can serve for key exchange in a TLS protocol version.
	/// </summary>
	internal static class TlsCurveSupport
	{
		/// <summary>
		/// True when the protocol knows ECDHE key exchange (TLS 1.0 and later) and an ECDH
		/// provider accepts the curve given by its object identifier.
		/// </summary>
		public static bool CheckCurveSupport(TlsProtocol protocol, string curve)
		{
			if (string.IsNullOrEmpty(curve))
				return false;

			switch (protocol)
			{
				case TlsProtocol.TLS10:
				case TlsProtocol.TLS11:
				case TlsProtocol.TLS12:
				case TlsProtocol.TLS13:
					return AsymmetricKeyAlgorithm.IsSupported(AsymmetricKeyAlgorithmId.ECDH, curve, 0);
				default:
					return false;
			}
		}
	}
}
