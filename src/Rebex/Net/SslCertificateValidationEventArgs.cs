/*
 * Data of the ValidatingCertificate event: the chain the peer presented, the name it was checked
 * against, and the verdict, which starts as the configured verifier's and which a handler may
 * change.
 */
using System;
using Rebex.Security.Certificates;

namespace Rebex.Net
{
	/// <summary>
	/// Provides data for the ValidatingCertificate event.
	/// </summary>
	public class SslCertificateValidationEventArgs : EventArgs
	{
		internal SslCertificateValidationEventArgs(CertificateChain chain, string serverName, TlsCertificateAcceptance result)
		{
			this.CertificateChain = chain;
			this.ServerName = serverName;
			this.Result = result;
		}

		/// <summary>
		/// Gets the certificate chain presented by the remote peer.
		/// </summary>
		public CertificateChain CertificateChain { get; private set; }

		/// <summary>
		/// Gets the name the certificate is checked against, or null when no name is checked.
		/// </summary>
		public string ServerName { get; private set; }

		/// <summary>
		/// Gets or sets the verdict on the certificate. It starts as the configured verifier's
		/// verdict; the value left here when the handlers return decides the validation.
		/// </summary>
		public TlsCertificateAcceptance Result { get; set; }
	}
}
