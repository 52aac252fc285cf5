using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Rebex.Net;
using Rebex.Security.Certificates;

namespace galnovex
{
	/// <summary>
	/// Certificate chain building, signing, verification and acceptance for TLS.
	/// </summary>
	internal interface hqhmq : IDisposable
	{
		twqcv<rnyyq> ytuli(CertificateChain chain, bjshz mode);

		twqcv<rnyyq> qnfzu(CertificateChain chain);

		/// <summary>
		/// Signs data with the certificate's key, choosing from the offered algorithms for the
		/// given usage.
		/// </summary>
		ogpgi kqsni(Certificate certificate, IEnumerable<jhjqd> algorithms, twqcv<byte> data, ectur usage);

		rhmoy<CertificateChain> ltxcc(twqcv<rnyyq> entries);

		/// <summary>
		/// Checks the peer's signature against the certificate over the CertificateVerify content
		/// built from the transcript hash; usage is the checking side.
		/// </summary>
		bool xofwf(Certificate certificate, twqcv<byte> signature, jhjqd algorithm, twqcv<byte> transcriptHash, ectur usage);

		/// <summary>
		/// Picks a chain whose issuer appears in the given names; empty means none found.
		/// </summary>
		rhmoy<CertificateChain> qouim(twqcv<DistinguishedName> issuers);

		/// <summary>
		/// Picks a chain that both algorithm lists allow.
		/// </summary>
		rhmoy<CertificateChain> gvvbx(twqcv<CertificateChain> chains, twqcv<jhjqd> firstAlgorithms, twqcv<jhjqd> secondAlgorithms);

		TlsCertificateAcceptance mefja(CertificateChain chain, cqquw context);

		bool pjdtw(jhjqd algorithm);

		bool qvqfb(CertificateChain chain, jhjqd algorithm);
	}
}
