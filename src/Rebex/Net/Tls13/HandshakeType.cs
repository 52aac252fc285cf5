namespace Rebex.Net.Tls13
{
	/// <summary>
	/// TLS 1.3 handshake message type, valued by its wire code (RFC 8446, 4). The Pseudo
	/// values mark internal events and use codes no real message has.
	/// </summary>
	public enum HandshakeType : byte
	{
		/// <summary>ClientHello.</summary>
		client_hello = 1,

		/// <summary>ServerHello.</summary>
		server_hello = 2,

		/// <summary>Same value as <see cref="server_hello"/>.</summary>
		ServerHello = server_hello,

		/// <summary>NewSessionTicket.</summary>
		new_session_ticket = 4,

		/// <summary>EndOfEarlyData.</summary>
		end_of_early_data = 5,

		/// <summary>EncryptedExtensions.</summary>
		encrypted_extensions = 8,

		/// <summary>Certificate.</summary>
		certificate = 11,

		/// <summary>CertificateRequest.</summary>
		certificate_request = 13,

		/// <summary>CertificateVerify.</summary>
		certificate_verify = 15,

		/// <summary>Finished.</summary>
		finished = 20,

		/// <summary>KeyUpdate.</summary>
		key_update = 24,

		/// <summary>Internal: the client starts a handshake.</summary>
		PseudoClientStartHandshake = 240,

		/// <summary>Internal: the client disconnected.</summary>
		PseudoClientDisconnected = 241,

		/// <summary>Internal: no message.</summary>
		PseudoEmpty = 242,

		/// <summary>Internal: reserved.</summary>
		PseudoReserved1 = 243,

		/// <summary>Internal: reserved.</summary>
		PseudoReserved2 = 244,

		/// <summary>Internal: reserved.</summary>
		PseudoReserved3 = 245,

		/// <summary>Internal: reserved.</summary>
		PseudoReserved4 = 246,

		/// <summary>Internal: reserved.</summary>
		PseudoReserved5 = 247,

		/// <summary>Internal: the server starts its flight.</summary>
		ServerStart = 248,

		/// <summary>Synthetic message_hash that replaces ClientHello1 in the transcript after a HelloRetryRequest.</summary>
		message_hash = 254,
	}
}
