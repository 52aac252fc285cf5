namespace Rebex.Net
{
	/// <summary>
	/// TLS debug event. The upper 16 bits hold its TlsDebugEventGroup; handshake messages keep
	/// their wire message type in the low byte.
	/// </summary>
	public enum TlsDebugEventType
	{
		/// <summary>A cached session is being resumed.</summary>
		ResumingCachedSession = (1 << 16) | 0x01,

		/// <summary>A record of unknown content type arrived.</summary>
		UnknownMessageType = (1 << 16) | 0x02,

		/// <summary>An unexpected exception occurred.</summary>
		UnexpectedException = (1 << 16) | 0x03,

		/// <summary>HelloRequest.</summary>
		HelloRequest = 2 << 16,

		/// <summary>ClientHello.</summary>
		ClientHello = (2 << 16) | 0x01,

		/// <summary>ServerHello.</summary>
		ServerHello = (2 << 16) | 0x02,

		/// <summary>Certificate.</summary>
		Certificate = (2 << 16) | 0x0B,

		/// <summary>ServerKeyExchange.</summary>
		ServerKeyExchange = (2 << 16) | 0x0C,

		/// <summary>CertificateRequest.</summary>
		CertificateRequest = (2 << 16) | 0x0D,

		/// <summary>ServerHelloDone.</summary>
		ServerHelloDone = (2 << 16) | 0x0E,

		/// <summary>CertificateVerify.</summary>
		CertificateVerify = (2 << 16) | 0x0F,

		/// <summary>ClientKeyExchange.</summary>
		ClientKeyExchange = (2 << 16) | 0x10,

		/// <summary>Finished.</summary>
		Finished = (2 << 16) | 0x14,

		/// <summary>A handshake message of unknown type.</summary>
		UnknownHandshakeMessage = (2 << 16) | 0xFF,

		/// <summary>An alert.</summary>
		Alert = 3 << 16,

		/// <summary>Negotiation started.</summary>
		Negotiating = (4 << 16) | 0x01,

		/// <summary>The connection is secured.</summary>
		Secured = (4 << 16) | 0x02,

		/// <summary>The connection is closed.</summary>
		Closed = (4 << 16) | 0x03,

		/// <summary>ChangeCipherSpec.</summary>
		ChangeCipherSpec = 5 << 16,
	}
}
