namespace Rebex.Net.Tls13
{
	/// <summary>
	/// Protocol version as written on the wire (major byte, minor byte).
	/// </summary>
	public enum TlsVersion : ushort
	{
		/// <summary>TLS 1.0 (0x0301).</summary>
		TLS_1_0 = 0x0301,

		/// <summary>TLS 1.1 (0x0302).</summary>
		TLS_1_1 = 0x0302,

		/// <summary>TLS 1.2 (0x0303).</summary>
		TLS_1_2 = 0x0303,

		/// <summary>TLS 1.3 (0x0304).</summary>
		TLS_1_3 = 0x0304,

		/// <summary>TLS 1.2, the legacy_version a TLS 1.3 ClientHello carries; same value as <see cref="TLS_1_2"/>.</summary>
		Tls12 = TLS_1_2,
	}
}
