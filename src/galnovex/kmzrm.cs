/*
 * Certificate callbacks of a TLS 1.3 handshake: the certificate request, chain selection and
 * verification go to the handlers and data of the TLS parameters, with the socket passed on.
 */
using System;
using System.Linq;
using Rebex.Net;
using Rebex.Security.Certificates;

namespace galnovex
{
	/// <summary>
	/// Routes the handshake's certificate callbacks to the handlers and data held by parameters,
	/// passing socket to the user handlers.
	/// </summary>
	internal class kmzrm : onntf
	{
		public kmzrm(TlsSocket socket, TlsParameters parameters)
		{
			if (socket == null)
			{
				throw new ArgumentNullException("socket");
			}
			if (parameters == null)
			{
				throw new ArgumentNullException("parameters");
			}
			this.socket = socket;
			this.parameters = parameters;
		}

		public override rhmoy<CertificateChain> qouim(twqcv<DistinguishedName> issuers)
		{
			CertificateChain certificateChain = this.parameters.CertificateRequestHandler.Request(this.socket, issuers.ladlc());
			rhmoy<CertificateChain> result;
			// A null chain, or one with no leaf, becomes the empty result.
			if (certificateChain != null && certificateChain.LeafCertificate != null)
			{
				result = certificateChain;
			}
			else
			{
				result = rhmoy<CertificateChain>.tlfzp;
			}
			return result;
		}

		public override twqcv<rnyyq> qnfzu(CertificateChain chain)
		{
			return onntf.ytuli(chain, this.parameters.fbrst);
		}

		/// <summary>
		/// Candidates are chains whose leaf supports a requested scheme, and three passes pick
		/// among them. The first pass takes a chain where every certificate is supported, the
		/// second one whose leaf alone is, the third one whose leaf has a known scheme that hnjms
		/// does not flag. For example, if X has only a supported leaf and Y is fully supported, Y
		/// wins in the first pass even when X is listed first.
		/// </summary>
		public override rhmoy<CertificateChain> gvvbx(twqcv<CertificateChain> chains, twqcv<jhjqd> requestedSchemes, twqcv<jhjqd> supportedSchemes)
		{
			// ogbec receives every offered chain before any filtering.
			this.parameters.ogbec(chains.ladlc());
			CertificateChain[] candidates = chains.Where(chain => chain != null && chain.LeafCertificate != null && onntf.ffwka(chain.LeafCertificate, false).Intersect(requestedSchemes).Any<jhjqd>()).ToArray();
			if (candidates.Length == 0)
			{
				return rhmoy<CertificateChain>.tlfzp;
			}
			foreach (CertificateChain chain in candidates)
			{
				bool allSupported = true;
				for (int i = 0; allSupported && i < chain.Count; i++)
				{
					if (!kmzrm.IsSchemeSupported(chain, i, supportedSchemes))
					{
						allSupported = false;
					}
				}
				if (allSupported)
				{
					return chain;
				}
			}
			foreach (CertificateChain chain in candidates)
			{
				if (kmzrm.IsSchemeSupported(chain, 0, supportedSchemes))
				{
					return chain;
				}
			}
			// This last pass ignores supportedSchemes entirely.
			foreach (CertificateChain chain in candidates)
			{
				jhjqd scheme = onntf.vvkwx(chain, 0);
				if (scheme != jhjqd.tfphy && !onntf.hnjms(scheme))
				{
					return chain;
				}
			}
			return rhmoy<CertificateChain>.tlfzp;
		}

		/// <summary>
		/// A certificate with gtwrw set counts as supported without any scheme lookup. Otherwise
		/// its scheme from vvkwx must not be tfphy and must appear in supportedSchemes.
		/// </summary>
		private static bool IsSchemeSupported(CertificateChain chain, int index, twqcv<jhjqd> supportedSchemes)
		{
			if (chain[index].gtwrw)
			{
				return true;
			}
			jhjqd scheme = onntf.vvkwx(chain, index);
			return scheme != jhjqd.tfphy && supportedSchemes.tsqwi(scheme);
		}

		public override TlsCertificateAcceptance mefja(CertificateChain chain, cqquw serverName)
		{
			this.vkptr();
			// The server name reaches the verifier as a string only when xomrq holds, and as null
			// otherwise.
			string commonName = serverName.xomrq ? ((string)serverName) : null;
			return this.parameters.CertificateVerifier.Verify(this.socket, commonName, chain);
		}

		public override twqcv<DistinguishedName> lxhvh(cqquw serverName)
		{
			this.vkptr();
			return this.parameters.yhgwh();
		}

		private readonly TlsSocket socket;

		private readonly TlsParameters parameters;
	}
}
