namespace Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions
{
	/// <summary>
	/// Pre-shared key exchange mode, valued by its wire code (RFC 8446, 4.2.9).
	/// </summary>
	public enum PskKeyExchangeMode : byte
	{
		/// <summary>PSK-only key establishment.</summary>
		PskKe = 0,

		/// <summary>PSK with (EC)DHE key establishment.</summary>
		PskDheKe = 1,
	}
}
