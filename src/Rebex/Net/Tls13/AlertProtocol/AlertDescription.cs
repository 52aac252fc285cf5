namespace Rebex.Net.Tls13.AlertProtocol
{
	/// <summary>
	/// TLS alert description, valued by its wire code (RFC 8446, 6).
	/// </summary>
	public enum AlertDescription : byte
	{
		/// <summary>close_notify.</summary>
		CloseNotify = 0,

		/// <summary>unexpected_message.</summary>
		Unexpected_Message = 10,

		/// <summary>Same value as <see cref="Unexpected_Message"/>.</summary>
		psaep = Unexpected_Message,

		/// <summary>bad_record_mac.</summary>
		BadRecordMac = 20,

		/// <summary>record_overflow.</summary>
		RecordOverflow = 22,

		/// <summary>handshake_failure.</summary>
		HandshakeFailure = 40,

		/// <summary>bad_certificate.</summary>
		BadCertificate = 42,

		/// <summary>unsupported_certificate.</summary>
		UnsupportedCertificate = 43,

		/// <summary>certificate_revoked.</summary>
		CertificateRevoked = 44,

		/// <summary>certificate_expired.</summary>
		CertificateExpired = 45,

		/// <summary>certificate_unknown.</summary>
		CertificateUnknown = 46,

		/// <summary>illegal_parameter.</summary>
		IllegalParameter = 47,

		/// <summary>unknown_ca.</summary>
		UnknownCa = 48,

		/// <summary>access_denied.</summary>
		AccessDenied = 49,

		/// <summary>decode_error.</summary>
		DecodeError = 50,

		/// <summary>decrypt_error.</summary>
		DecryptError = 51,

		/// <summary>protocol_version.</summary>
		ProtocolVersion = 70,

		/// <summary>insufficient_security.</summary>
		InsufficientSecurity = 71,

		/// <summary>internal_error.</summary>
		InternalError = 80,

		/// <summary>inappropriate_fallback.</summary>
		InappropriateFallback = 86,

		/// <summary>user_canceled.</summary>
		UserCanceled = 90,

		/// <summary>missing_extension.</summary>
		MissingExtension = 109,

		/// <summary>unsupported_extension.</summary>
		UnsupportedExtension = 110,

		/// <summary>unrecognized_name.</summary>
		UnrecognizedName = 112,

		/// <summary>bad_certificate_status_response.</summary>
		BadCertificateStatusResponse = 113,

		/// <summary>unknown_psk_identity.</summary>
		UnknownPskIdentity = 115,

		/// <summary>certificate_required.</summary>
		CertificateRequired = 116,

		/// <summary>no_application_protocol.</summary>
		NoApplicationProtocol = 120,
	}
}
