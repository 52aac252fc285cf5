namespace Rebex.Net.Tls13
{
	/// <summary>
	/// Role of a TLS endpoint.
	/// </summary>
	public enum EndPointRole
	{
		/// <summary>Not set.</summary>
		Undefined = 0,

		/// <summary>Client.</summary>
		Client = 1,

		/// <summary>Server.</summary>
		Server = 2,
	}
}
