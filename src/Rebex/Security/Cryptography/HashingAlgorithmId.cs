namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Specifies a hashing algorithm.
	/// </summary>
	public enum HashingAlgorithmId
	{
		/// <summary>MD5.</summary>
		MD5 = 65543,

		/// <summary>SHA-1.</summary>
		SHA1 = 2,

		/// <summary>SHA-256.</summary>
		SHA256 = 3,

		/// <summary>SHA-384.</summary>
		SHA384 = 4,

		/// <summary>SHA-512.</summary>
		SHA512 = 5,

		/// <summary>SHA-224.</summary>
		SHA224 = 6,
	}
}
