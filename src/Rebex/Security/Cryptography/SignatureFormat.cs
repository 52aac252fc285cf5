namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Encoding of a DSA or ECDSA signature value.
	/// </summary>
	public enum SignatureFormat
	{
		/// <summary>The algorithm's own format.</summary>
		Native = 0,

		/// <summary>IEEE P1363: r and s concatenated at fixed length.</summary>
		Ieee1363 = 1,

		/// <summary>DER SEQUENCE of the INTEGERs r and s (RFC 3279).</summary>
		Pkcs = 2,
	}
}
