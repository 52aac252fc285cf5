using Rebex.Security.Certificates;

namespace Rebex.Net
{
	/// <summary>
	/// Chooses the client certificate chain to send when a TLS server asks for one.
	/// </summary>
	public interface ICertificateRequestHandler
	{
		/// <summary>
		/// Returns the chain to send for the given acceptable issuers, or null to send no certificate.
		/// </summary>
		CertificateChain Request(ISocket socket, DistinguishedName[] issuers);
	}
}
