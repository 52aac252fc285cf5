namespace Rebex.Net.Tls13
{
	/// <summary>
	/// Certificate type, valued by its wire code (RFC 7250).
	/// </summary>
	public enum CertificateType : byte
	{
		/// <summary>X.509.</summary>
		Default = 0,

		/// <summary>OpenPGP.</summary>
		PGP = 1,

		/// <summary>Raw public key.</summary>
		RawPublicKey = 2,
	}
}
