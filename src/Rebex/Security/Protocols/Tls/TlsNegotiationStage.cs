namespace Rebex.Security.Protocols.Tls
{
	/// <summary>
	/// Stage of a TLS negotiation.
	/// </summary>
	internal enum TlsNegotiationStage
	{
		/// <summary>The handshake is in progress.</summary>
		Handshake = 1,

		/// <summary>The connection is established.</summary>
		Established = 2,
	}
}
