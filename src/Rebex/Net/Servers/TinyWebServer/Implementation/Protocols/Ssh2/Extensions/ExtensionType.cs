namespace Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions
{
	/// <summary>
	/// TLS hello extension type, valued by its two-byte wire code.
	/// </summary>
	public enum ExtensionType : ushort
	{
		/// <summary>supported_groups.</summary>
		SupportedGroups = 10,

		/// <summary>padding (RFC 7685).</summary>
		Padding = 21,

		/// <summary>pre_shared_key.</summary>
		PreSharedKey = 41,

		/// <summary>psk_key_exchange_modes.</summary>
		PskKeyExchangeModes = 45,

		/// <summary>oid_filters.</summary>
		OidFilters = 48,

		/// <summary>post_handshake_auth.</summary>
		PostHandshakeAuth = 49,

		/// <summary>key_share.</summary>
		KeyShare = 51,
	}
}
