namespace Rebex.Net.Tls13
{
	/// <summary>
	/// Kind of a TLS protocol event.
	/// </summary>
	public enum TlsEventKind
	{
		/// <summary>An alert was sent or received.</summary>
		Alert = 1,
	}
}
