using System;
using System.Collections.Generic;
using galnovex;

namespace Rebex.Net
{
	/// <summary>
	/// Resolves the names of TLS 1.2 handshake values to their wire values; unknown names give None.
	/// </summary>
	internal static class TlsHandshakeBuilder
	{
		private static readonly Dictionary<string, TlsSignatureScheme12> s_signatureSchemes = CreateSignatureSchemes();

		private static Dictionary<string, TlsSignatureScheme12> CreateSignatureSchemes()
		{
			var schemes = new Dictionary<string, TlsSignatureScheme12>(StringComparer.OrdinalIgnoreCase);
			foreach (TlsSignatureScheme12 value in Enum.GetValues(typeof(TlsSignatureScheme12)))
			{
				schemes[value.ToString()] = value;
			}
			return schemes;
		}

		/// <summary>
		/// Case-insensitive parse of a TLS 1.2 signature scheme name such as "rsa_pkcs1_sha256".
		/// </summary>
		public static rhmoy<TlsSignatureScheme12> TlsSignatureSchemeFromName(string name)
		{
			TlsSignatureScheme12 value;
			if (!string.IsNullOrEmpty(name) && s_signatureSchemes.TryGetValue(name, out value))
				return value;
			return rhmoy<TlsSignatureScheme12>.tlfzp;
		}
	}
}
