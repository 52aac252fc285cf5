using System;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Problems found while validating a signature, one bit each.
	/// </summary>
	[Flags]
	public enum SignatureValidationStatus
	{
		/// <summary>The signer certificate is not valid.</summary>
		CertificateNotValid = 1,
	}
}
