/*
 * Handles a CertificateVerify message on the client: it checks that the signature scheme is
 * allowed, builds and verifies the peer's certificate chain, and validates the signature. It then
 * records the chain and moves to the next handshake state. jxfug drives everything:
 * ParseCertificate runs first, then yelwm on the same message, then StoreServerCertificateChain,
 * and finally tfcpe.wnibj picks the state for zfcqq.tptee. The nested weexc calls carry each
 * step's value forward as pair types, and only the jsmof state survives into the returned lygyn.
 * ParseCertificate reads the context, ClientHello and certificate message that earlier states
 * stored.
 */
using System;
using Rebex;
using Rebex.Net;
using Rebex.Security.Certificates;
using galnovex;

namespace galnovex
{
	internal class ClientWaitForCertificateVerifyState : wvnxt
	{
		public ClientWaitForCertificateVerifyState(aegoi session, wvnxt previousState, dhicd handshakeData, hqhmq certificateService, fbflw tlsConnectionInfo) : base(session, handshakeData, previousState, zfcqq.detwk)
		{
			// Both dependencies are checked here, so the later steps can use them without further
			// null checks.
			if (certificateService == null)
			{
				throw new ArgumentNullException("certificateService");
			}
			if (tlsConnectionInfo == null)
			{
				throw new ArgumentNullException("tlsConnectionInfo");
			}
			this.certificateService = certificateService;
			this.tlsConnectionInfo = tlsConnectionInfo;
		}

		protected override enxxq<lygyn> jxfug(wckqj message)
		{
			// The steps run in this order: ParseCertificate, yelwm, StoreServerCertificateChain,
			// next state. The chain returned by ParseCertificate is the one that gets stored.
			return weexc.ynenz(
				weexc.ynenz(
					weexc.ounbe(
						weexc.ounbe(
							ParseCertificate(message),
							(Rebex.Security.Certificates.CertificateChain chain) => yelwm(message),
							(Rebex.Security.Certificates.CertificateChain chain, ekxze parsed) => new mvsll<Rebex.Security.Certificates.CertificateChain, ekxze>(chain, parsed)),
						(mvsll<Rebex.Security.Certificates.CertificateChain, ekxze> r) => StoreServerCertificateChain(r.cvblm),
						(mvsll<Rebex.Security.Certificates.CertificateChain, ekxze> r, njvcl stored) => new fxaag<mvsll<Rebex.Security.Certificates.CertificateChain, ekxze>, njvcl>(r, stored)),
					(fxaag<mvsll<Rebex.Security.Certificates.CertificateChain, ekxze>, njvcl> r) => new yetuy<fxaag<mvsll<Rebex.Security.Certificates.CertificateChain, ekxze>, njvcl>, jsmof>(r, tfcpe.wnibj(this, zfcqq.tptee, ikfau))),
				(yetuy<fxaag<mvsll<Rebex.Security.Certificates.CertificateChain, ekxze>, njvcl>, jsmof> r) => new lygyn(r.zxtbv));
		}

		private enxxq<Rebex.Security.Certificates.CertificateChain> ParseCertificate(wckqj message)
		{
			rhmoy<rjwhg> contextOption = this.ndfjr<rjwhg>(zutnx.xmrct);
			rjwhg context = contextOption.Value();
			rhmoy<jklav> clientHelloOption = kcaph;
			jklav clientHello = clientHelloOption.Value();
			rhmoy<jlsbz> certificateMessageOption = this.ndfjr<jlsbz>(zutnx.mitwd);
			jlsbz certificateMessage = certificateMessageOption.Value();
			efvwe settings = context.zsvki;
			jhjqd signatureScheme = message.mmflm;
			rhmoy<qiird> extensionOption = clientHello.FirstOccurrence(gnrok.tbrvj);
			twqcv<jhjqd> allowedSchemes = extensionOption.Value().ecnzz<najbd>().pgqmt;
			// The scheme must appear in the scheme list of the ClientHello's gnrok.tbrvj
			// extension. Only after that does certificateService.pjdtw apply its own scheme rule.
			if (!allowedSchemes.uxamo((jhjqd e) => e == signatureScheme))
			{
				return wahgh.hxvta("ClientWaitForCertificateVerifyState/parseCertificate  - CertificateVerify signature uses signature algorithm which is not allowed by the ClientHello-SignatureAlgorithms extension.");
			}
			if (!certificateService.pjdtw(signatureScheme))
			{
				return wahgh.hxvta("ClientWaitForCertificateVerifyState/parseCertificate  - CertificateVerify signature uses signature algorithm which is not allowed by TLS 1.3 protocol.");
			}
			rhmoy<Rebex.Security.Certificates.CertificateChain> chainOption = certificateService.ltxcc(certificateMessage.easzp);
			// Failing to build a chain is reported through yyfpt, a different wahgh factory from
			// the scheme errors around it.
			if (chainOption.NoValue)
			{
				return wahgh.yyfpt("ClientWaitForCertificateVerifyState/parseCertificate  - Cannot build valid certificate chain.");
			}
			// The chain is disposed when this block exits, so only the value from chain.isjyy() is
			// carried out of the method.
			using (Rebex.Security.Certificates.CertificateChain chain = chainOption.Value())
			{
				// This compatibility check against the chain comes before VerifyCertificate, so a
				// mismatched scheme fails without running certificate verification.
				if (!certificateService.qvqfb(chain, signatureScheme))
				{
					return wahgh.hxvta("ClientWaitForCertificateVerifyState/parseCertificate  - CertificateVerify signature uses signature algorithm which is not compatible with the provided certificate's public key.");
				}
				// VerifyCertificate runs first, and its value is paired with rzqfj.Value().hypej.
				// That second value is passed to ValidateSignature as the signed data. The final
				// mapping discards the intermediate results and yields chain.isjyy().
				return weexc.ynenz(
					weexc.ynenz(
						weexc.ounbe(
							weexc.ynenz(
								VerifyCertificate(certificateService, chain, settings.fteya),
								(njvcl verified) => new gispn<njvcl, adims>(verified, rzqfj.Value().hypej)),
							(gispn<njvcl, adims> r) => ValidateSignature(chain, message, (twqcv<byte>)r.rwvqz),
							(gispn<njvcl, adims> r, njvcl validated) => new yjeqp<gispn<njvcl, adims>, njvcl>(r, validated)),
						(yjeqp<gispn<njvcl, adims>, njvcl> r) => new eqhns<yjeqp<gispn<njvcl, adims>, njvcl>, Rebex.Security.Certificates.CertificateChain>(r, chain.isjyy())),
					(eqhns<yjeqp<gispn<njvcl, adims>, njvcl>, Rebex.Security.Certificates.CertificateChain> r) => r.kzxpc);
			}
		}

		private enxxq<njvcl> StoreServerCertificateChain(Rebex.Security.Certificates.CertificateChain chain)
		{
			// chain.isjyy() is called separately for qdnua and for the connection info.
			qdnua = (rhmoy<Rebex.Security.Certificates.CertificateChain>)chain.isjyy();
			// A new rdywt replaces hkphi. It keeps the odbwn value from the previous hkphi, read
			// through dkjoo.edrlu and dkjoo.fvhyb, and adds the new chain.
			tlsConnectionInfo.hkphi = (rhmoy<rdywt>)new rdywt(dkjoo.fvhyb(dkjoo.edrlu(tlsConnectionInfo.hkphi, (rdywt info) => info.odbwn)), (rhmoy<Rebex.Security.Certificates.CertificateChain>)chain.isjyy());
			return njvcl.hxcng;
		}

		private enxxq<njvcl> VerifyCertificate(hqhmq service, Rebex.Security.Certificates.CertificateChain chain, cqquw options)
		{
			// The subject name is logged only when a leaf certificate exists; otherwise the log
			// message has no name.
			if (chain.LeafCertificate == null)
			{
				uztiw.okazy(LogLevel.Debug, "TLS", "Verifying server certificate.");
			}
			else
			{
				oasry.jvivi(uztiw, LogLevel.Debug, "TLS", "Verifying server certificate ('{0}').", new object[]
				{
					chain.LeafCertificate.GetSubjectName()
				});
			}
			TlsCertificateAcceptance tlsCertificateAcceptance = service.mefja(chain, options);
			oasry.jvivi(uztiw, LogLevel.Debug, "TLS", "Certificate verification result: {0}.", new object[]
			{
				tlsCertificateAcceptance
			});
			// Only TlsCertificateAcceptance.Accepted counts as success. Any other value becomes a
			// vkxwy error that carries the formatted reason, ryxku.boptb of the value and the
			// CertificateVerifier.jsshk result for "server".
			if (tlsCertificateAcceptance == TlsCertificateAcceptance.Accepted)
			{
				return njvcl.hxcng;
			}
			return wahgh.vkxwy("ClientWaitForCertificateVerifyState/verifyCertificate - " + vsbil.yaxws(CertificateValidationFailedMessage, new object[]
			{
				tlsCertificateAcceptance
			}), ryxku.boptb(tlsCertificateAcceptance), CertificateVerifier.jsshk(tlsCertificateAcceptance, "server", chain, options.qxmwm));
		}

		private enxxq<njvcl> ValidateSignature(Rebex.Security.Certificates.CertificateChain chain, wckqj message, twqcv<byte> signedData)
		{
			// The level check avoids building the scheme text with ryxku.immcz when debug logging
			// is off.
			if (oasry.bzpua(uztiw, LogLevel.Debug))
			{
				oasry.jvivi(uztiw, LogLevel.Debug, "TLS", "Verifying server identity (CertificateVerify message with {0} signature).", new object[]
				{
					ryxku.immcz(message.mmflm)
				});
			}
			// The check uses the leaf certificate, message.xsxtp, the message's scheme, the signed
			// data and ectur.lqnch. A false result is reported through ylkrr.
			if (!certificateService.xofwf(chain.LeafCertificate, message.xsxtp, message.mmflm, signedData, ectur.lqnch))
			{
				return wahgh.ylkrr("ClientWaitForCertificateVerifyState/validateSignature - Bad Server CertificateVerify.Signature.");
			}
			return njvcl.hxcng;
		}

		private const string SignatureNotAllowedByClientHelloMessage = "CertificateVerify signature uses signature algorithm which is not allowed by the ClientHello-SignatureAlgorithms extension.";

		private const string SignatureNotAllowedByProtocolMessage = "CertificateVerify signature uses signature algorithm which is not allowed by TLS 1.3 protocol.";

		private const string SignatureIncompatibleWithKeyMessage = "CertificateVerify signature uses signature algorithm which is not compatible with the provided certificate's public key.";

		/// <summary>
		/// VerifyCertificate fills {0} with the TlsCertificateAcceptance value.
		/// </summary>
		private const string CertificateValidationFailedMessage = "Validation of Server Certificate failed with: {0}.";

		private const string BadSignatureMessage = "Bad Server CertificateVerify.Signature.";

		private const string ChainBuildFailedMessage = "Cannot build valid certificate chain.";

		private readonly hqhmq certificateService;

		private readonly fbflw tlsConnectionInfo;
	}
}
