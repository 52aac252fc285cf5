using Rebex.Security.Certificates;

namespace Rebex.Net
{
	/// <summary>
	/// Built-in client certificate request handlers.
	/// </summary>
	public abstract class CertificateRequestHandler : ICertificateRequestHandler
	{
		/// <summary>
		/// A handler that never offers a certificate.
		/// </summary>
		public static readonly ICertificateRequestHandler NoCertificate = new NoCertificateHandler();

		/// <summary>
		/// Returns the chain to send for the given acceptable issuers, or null to send no certificate.
		/// </summary>
		public abstract CertificateChain Request(ISocket socket, DistinguishedName[] issuers);

		private sealed class NoCertificateHandler : CertificateRequestHandler
		{
			public override CertificateChain Request(ISocket socket, DistinguishedName[] issuers)
			{
				return null;
			}
		}
	}
}
