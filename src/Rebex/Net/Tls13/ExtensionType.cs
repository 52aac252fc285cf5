namespace Rebex.Net.Tls13
{
	/// <summary>
	/// TLS hello extension type, valued by its two-byte wire code.
	/// </summary>
	public enum ExtensionType : ushort
	{
		/// <summary>server_name (RFC 6066).</summary>
		server_name = 0,

		/// <summary>max_fragment_length (RFC 6066).</summary>
		max_fragment_length = 1,

		/// <summary>status_request (RFC 6066).</summary>
		status_request = 5,

		/// <summary>supported_groups (RFC 8422, RFC 7919).</summary>
		supported_groups = 10,

		/// <summary>signature_algorithms (RFC 8446).</summary>
		signature_algorithms = 13,

		/// <summary>use_srtp (RFC 5764).</summary>
		use_srtp = 14,

		/// <summary>heartbeat (RFC 6520).</summary>
		heartbeat = 15,

		/// <summary>application_layer_protocol_negotiation (RFC 7301).</summary>
		application_layer_protocol_negotiation = 16,

		/// <summary>signed_certificate_timestamp (RFC 6962).</summary>
		signed_certificate_timestamp = 18,

		/// <summary>client_certificate_type (RFC 7250).</summary>
		client_certificate_type = 19,

		/// <summary>server_certificate_type (RFC 7250).</summary>
		server_certificate_type = 20,

		/// <summary>padding (RFC 7685).</summary>
		padding = 21,

		/// <summary>pre_shared_key (RFC 8446).</summary>
		pre_shared_key = 41,

		/// <summary>early_data (RFC 8446).</summary>
		early_data = 42,

		/// <summary>supported_versions (RFC 8446).</summary>
		supported_versions = 43,

		/// <summary>cookie (RFC 8446).</summary>
		cookie = 44,

		/// <summary>psk_key_exchange_modes (RFC 8446).</summary>
		psk_key_exchange_modes = 45,

		/// <summary>certificate_authorities (RFC 8446).</summary>
		certificate_authorities = 47,

		/// <summary>oid_filters (RFC 8446).</summary>
		oid_filters = 48,

		/// <summary>post_handshake_auth (RFC 8446).</summary>
		post_handshake_auth = 49,

		/// <summary>key_share (RFC 8446).</summary>
		key_share = 51,
	}
}
