/*
 * Certificate verifier that lets the owning socket's ValidatingCertificate handlers take part:
 * the verifier it wraps gives the first verdict, and when the owner has handlers, they get that
 * verdict in the event data and the value they leave there is the result.
 */
using System;
using Rebex.Net;
using Rebex.Security.Certificates;

namespace galnovex
{
	internal class wpvce : CertificateVerifier
	{
		private readonly rhcdq owner;
		private readonly ICertificateVerifier previous;

		public wpvce(rhcdq owner, ICertificateVerifier previous)
		{
			if (owner == null)
				throw new ArgumentNullException("owner");
			if (previous == null)
				throw new ArgumentNullException("previous");

			this.owner = owner;
			this.previous = previous;
		}

		public override TlsCertificateAcceptance Verify(ISocket socket, string commonName, CertificateChain chain)
		{
			TlsCertificateAcceptance result = previous.Verify(socket, commonName, chain);

			// Without handlers the wrapped verifier's verdict stands and no event data is made.
			if (!owner.pnaqo)
				return result;

			var e = new SslCertificateValidationEventArgs(chain, commonName, result);
			owner.wuipt(e);
			return e.Result;
		}
	}
}
