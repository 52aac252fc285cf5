namespace Rebex.Security.Protocols.Tls
{
	/// <summary>
	/// TLS 1.3 handshake message type, valued by its wire code.
	/// </summary>
	internal enum TlsHandshakeType : byte
	{
		/// <summary>ClientHello.</summary>
		ClientHello = 1,

		/// <summary>ServerHello.</summary>
		ServerHello = 2,

		/// <summary>EncryptedExtensions.</summary>
		EncryptedExtensions = 8,

		/// <summary>CertificateRequest.</summary>
		CertificateRequest = 13,
	}
}
