namespace galnovex
{
	/// <summary>
	/// Byte-sized, starting at 1; zero has no named member.
	/// </summary>
	internal enum fsdzm : byte
	{
		ytoqs = 1,
		hqmvl,

		/// <summary>The fatal level under the name the TLS 1.3 socket's setup errors use.</summary>
		Ixesu = hqmvl
	}
}
