using System;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Options that relax certificate validation.
	/// </summary>
	[Flags]
	public enum ValidationOptions
	{
		/// <summary>Full validation.</summary>
		None = 0,

		/// <summary>Revocation status is not checked.</summary>
		SkipRevocationCheck = 1,

		/// <summary>A common name that does not match the server name is not reported.</summary>
		IgnoreCnNotMatch = 2,
	}
}
