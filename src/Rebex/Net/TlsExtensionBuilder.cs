using System;
using System.Collections.Generic;
using galnovex;

namespace Rebex.Net
{
	/// <summary>
	/// Resolves the names of TLS 1.3 extension values to their wire values; unknown names give None.
	/// </summary>
	internal static class TlsExtensionBuilder
	{
		private static readonly Dictionary<string, TlsSignatureScheme13> s_signatureSchemes = CreateSignatureSchemes();

		private static Dictionary<string, TlsSignatureScheme13> CreateSignatureSchemes()
		{
			var schemes = new Dictionary<string, TlsSignatureScheme13>(StringComparer.OrdinalIgnoreCase);
			foreach (TlsSignatureScheme13 value in Enum.GetValues(typeof(TlsSignatureScheme13)))
			{
				// private_use marks a range of codes, not a scheme that can be named.
				if (value == TlsSignatureScheme13.private_use)
					continue;
				schemes[value.ToString()] = value;
			}
			return schemes;
		}

		/// <summary>
		/// Case-insensitive parse of a PSK key exchange mode name ("psk_ke" or "psk_dhe_ke").
		/// </summary>
		public static rhmoy<PskKeyExchangeMode> PskKeyExchangeModeFromName(string name)
		{
			if (string.IsNullOrEmpty(name))
				return rhmoy<PskKeyExchangeMode>.tlfzp;

			if (string.Equals(name, "psk_ke", StringComparison.OrdinalIgnoreCase))
				return PskKeyExchangeMode.psk_ke;
			if (string.Equals(name, "psk_dhe_ke", StringComparison.OrdinalIgnoreCase))
				return PskKeyExchangeMode.psk_dhe_ke;

			return rhmoy<PskKeyExchangeMode>.tlfzp;
		}

		/// <summary>
		/// Case-insensitive parse of a TLS 1.3 signature scheme name.
		/// </summary>
		public static rhmoy<TlsSignatureScheme13> TlsSignatureSchemeTlsNextFromName(string name)
		{
			TlsSignatureScheme13 value;
			if (!string.IsNullOrEmpty(name) && s_signatureSchemes.TryGetValue(name, out value))
				return value;
			return rhmoy<TlsSignatureScheme13>.tlfzp;
		}
	}
}
