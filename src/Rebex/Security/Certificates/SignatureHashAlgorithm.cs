namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Hash algorithm used with a signature or a TLS pseudo-random function.
	/// </summary>
	public enum SignatureHashAlgorithm
	{
		/// <summary>Unknown or unsupported hash, or a scheme whose hash is given elsewhere.</summary>
		Unsupported = 0,

		/// <summary>MD4.</summary>
		MD4 = 1,

		/// <summary>MD5.</summary>
		MD5 = 2,

		/// <summary>MD5 and SHA-1 concatenated, as used by TLS 1.0 and 1.1.</summary>
		MD5SHA1 = 3,

		/// <summary>SHA-1.</summary>
		SHA1 = 4,

		/// <summary>SHA-224.</summary>
		SHA224 = 5,

		/// <summary>SHA-256.</summary>
		SHA256 = 6,

		/// <summary>SHA-384.</summary>
		SHA384 = 7,

		/// <summary>SHA-512.</summary>
		SHA512 = 8,
	}
}
