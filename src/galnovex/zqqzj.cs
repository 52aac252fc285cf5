namespace galnovex
{
	/// <summary>
	/// Server name type of the server_name extension, valued by its wire code (RFC 6066, 3).
	/// </summary>
	internal enum zqqzj : byte
	{
		/// <summary>host_name.</summary>
		peshg = 0,
	}
}
