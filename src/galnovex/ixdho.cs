namespace galnovex
{
	/// <summary>
	/// OCSP response status, valued by its ENUMERATED code (RFC 6960, 4.2.1).
	/// </summary>
	internal enum ixdho
	{
		/// <summary>successful: the response carries response bytes.</summary>
		Success = 0,
	}
}
