using Rebex.Security.Certificates;

namespace Rebex.Net
{
	/// <summary>
	/// Decides whether the certificate chain a TLS peer presented is accepted.
	/// </summary>
	public interface ICertificateVerifier
	{
		/// <summary>
		/// Verifies the chain presented over the socket; commonName is the expected server name, or null when none is checked.
		/// </summary>
		TlsCertificateAcceptance Verify(ISocket socket, string commonName, CertificateChain chain);
	}
}
