namespace Rebex.Net
{
	/// <summary>
	/// Pre-shared key exchange mode, valued by its wire code (RFC 8446, 4.2.9).
	/// </summary>
	public enum PskKeyExchangeMode : byte
	{
		/// <summary>PSK-only key establishment.</summary>
		psk_ke = 0,

		/// <summary>PSK with (EC)DHE key establishment.</summary>
		psk_dhe_ke = 1,
	}
}
