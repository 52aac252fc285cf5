using System;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Problems found while validating a certificate, one bit each. The low bits follow the
	/// Windows CERT_TRUST error status bits; bit 37 marks a common name mismatch.
	/// </summary>
	[Flags]
	public enum ValidationStatus : long
	{
		/// <summary>The certificate or a signer is outside its validity period.</summary>
		TimeNotValid = 0x1,

		/// <summary>A signature in the chain does not verify.</summary>
		SignatureNotValid = 0x8,

		/// <summary>The chain ends in a self-signed root that is not trusted.</summary>
		RootNotTrusted = 0x20,

		/// <summary>A certificate that issues another is not a CA, or its path length is exceeded.</summary>
		InvalidBasicConstraints = 0x400,

		/// <summary>The chain does not end in a self-signed root certificate.</summary>
		IncompleteChain = 0x10000,

		/// <summary>A signature uses an algorithm that is not supported.</summary>
		UnsupportedSignatureAlgorithm = 1L << 38,
	}
}
