using System;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Options of a certificate store search.
	/// </summary>
	[Flags]
	public enum CertificateFindOptions
	{
		/// <summary>All matching certificates are returned, whatever their validity.</summary>
		None = 0,
	}
}
