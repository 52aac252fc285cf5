namespace Rebex.Net
{
	/// <summary>
	/// The side of a TLS connection an endpoint plays.
	/// </summary>
	public enum TlsConnectionEnd
	{
		/// <summary>Not set.</summary>
		None = 0,

		/// <summary>The client side.</summary>
		Client = 1,

		/// <summary>The server side.</summary>
		Server = 2,
	}
}
