namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Specifies how a <see cref="HashingAlgorithm"/> uses its key.
	/// </summary>
	public enum HashingAlgorithmKeyMode
	{
		/// <summary>No key: a plain hash.</summary>
		None = 0,

		/// <summary>The key makes it an HMAC (RFC 2104).</summary>
		HMAC = 1,
	}
}
