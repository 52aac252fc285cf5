namespace Rebex.Net.Tls13
{
	/// <summary>
	/// Kind of a TLS exception.
	/// </summary>
	public enum TlsExceptionType
	{
		/// <summary>The peer needs an older protocol version, so the connection must be retried with it.</summary>
		DowngradeRequired = 1,
	}
}
