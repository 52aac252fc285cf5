namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Padding scheme of an RSA signature.
	/// </summary>
	public enum SignaturePaddingScheme
	{
		/// <summary>The default for the key: PKCS #1 v1.5 for RSA.</summary>
		Default = 0,

		/// <summary>RSASSA-PSS.</summary>
		Pss = 1,
	}
}
