namespace Rebex.Net
{
	/// <summary>
	/// Group of a TLS debug event; an event code carries its group in the upper 16 bits.
	/// </summary>
	public enum TlsDebugEventGroup
	{
		/// <summary>Informational event.</summary>
		Info = 1,

		/// <summary>A handshake message.</summary>
		HandshakeMessage = 2,

		/// <summary>An alert.</summary>
		Alert = 3,

		/// <summary>A change of the connection state.</summary>
		StateChange = 4,

		/// <summary>A change of the cipher spec.</summary>
		CipherSpec = 5,
	}
}
