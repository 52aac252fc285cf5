namespace Rebex.Security.Protocols.Tls
{
	/// <summary>
	/// TLS protocol version, valued by its two-byte wire code.
	/// </summary>
	internal enum TlsProtocolVersion : ushort
	{
		/// <summary>TLS 1.2.</summary>
		Tls12 = 0x0303,

		/// <summary>TLS 1.3.</summary>
		Tls13 = 0x0304,
	}
}
