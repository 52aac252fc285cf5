namespace Rebex.Net
{
	/// <summary>
	/// Whether a TLS server asks the client for a certificate; the default 0 asks for none.
	/// </summary>
	public enum TlsCertificatePolicy
	{
		/// <summary>A certificate is requested but not required.</summary>
		AllowClientCertificate = 1,

		/// <summary>A certificate is required.</summary>
		RequireClientCertificate = 2,
	}
}
