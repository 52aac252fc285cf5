namespace Rebex.Net
{
	/// <summary>
	/// A single TLS/SSL protocol version; the value is the wire version code, so versions compare
	/// in order of age.
	/// </summary>
	public enum TlsProtocol
	{
		/// <summary>No protocol negotiated.</summary>
		None = 0,

		/// <summary>SSL 3.0 (0x0300).</summary>
		SSL30 = 0x0300,

		/// <summary>TLS 1.0 (0x0301).</summary>
		TLS10 = 0x0301,

		/// <summary>TLS 1.1 (0x0302).</summary>
		TLS11 = 0x0302,

		/// <summary>TLS 1.2 (0x0303).</summary>
		TLS12 = 0x0303,

		/// <summary>Same value as <see cref="TLS12"/>.</summary>
		Tls12 = TLS12,

		/// <summary>TLS 1.3 (0x0304).</summary>
		TLS13 = 0x0304,
	}
}
