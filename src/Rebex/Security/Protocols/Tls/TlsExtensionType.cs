namespace Rebex.Security.Protocols.Tls
{
	/// <summary>
	/// TLS extension type, valued by its two-byte wire code.
	/// </summary>
	internal enum TlsExtensionType : ushort
	{
		/// <summary>signature_algorithms.</summary>
		SignatureAlgorithms = 13,
	}
}
