namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// The formats a private key can be saved in.
	/// </summary>
	public enum PrivateKeyFormat
	{
		/// <summary>An unencrypted DER-encoded PKCS#8 PrivateKeyInfo.</summary>
		RawPkcs8 = 0,
	}
}
