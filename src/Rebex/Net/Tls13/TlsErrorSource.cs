namespace Rebex.Net.Tls13
{
	/// <summary>
	/// Side where a TLS error arose.
	/// </summary>
	public enum TlsErrorSource
	{
		/// <summary>This endpoint.</summary>
		Local = 0,

		/// <summary>The peer.</summary>
		Remote = 1,
	}
}
