/*
 * Server state ezidm: the ClientHello has been received. It checks the hello (legacy version,
 * supported_versions, compression, server name, ALPN, pre_shared_key placement), selects the
 * cipher suite, the key exchange group and the signature algorithms, and then either answers with
 * a HelloRetryRequest and waits here for the second ClientHello, or has TlsServerNegotiationRunner
 * build the server flight and moves on to xsopr.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rebex;
using Rebex.Net;
using Rebex.Net.Tls13;
using Rebex.Security.Cryptography;

namespace galnovex
{
	internal class States_Server_ReceivedClientHello : wvnxt
	{
		private const string sZeroNumberOfExtensionsMessageSupportedVersions = "SupportedVersions extension - invalid number of extensions (expected 1).";
		private const string sInvalidVersionsSupportedVersions = "SupportedVersions extension - SupportedVersions does not have valid Versions property.";
		private const string sExpectedTls13SupportedVersions = "SupportedVersions extension - expected Tls13 version.";

		public const string sUpdatedSecondClientHelloMustSelectCipherSuiteHelloRetry = "(Updated second) ClientHello does not contain cipher suite selected by the HelloRetryRequest message.";
		public const string sUpdatedSecondClientHelloMustSelectGroupHelloRetry = "(Updated second) ClientHello does not contain key share for the group selected by the HelloRetryRequest message.";
		public const string sNoCommonCipherSuiteErrorMessage = "No common cipher suite found.";
		public const string sNoCommonNamedGroupErrorMessage = "No common named group found.";
		public const string sNoCommonSignatureErrorMessage = "No common signature algorithms.";

		private const string sZeroNumberOfExtensionsMessageKeyShare = "KeyShare extension - invalid number of extensions (expected 1).";
		private const string sDuplicateKeyShare = "KeyShare extension - more than one key share for the same group.";
		private const string sZeroNumberOfExtensionsMessageSupportedGroups = "SupportedGroups (named group) extension - invalid number of extensions (expected 1).";
		private const string sZeroNumberOfExtensionsSignatureAlgorithms = "Signature algorithms extension - invalid number of extensions (expected 1).";

		private const string sClientHelloLegacyCompressionMethodMustBeOneZeroByte = "ClientHello.LegacyCompressionMethods must contain exactly one byte, set to zero.";
		private const string sPskMustBeLast = "PresharedKey must be the last extension in the ClientHello.";
		private const string sNonZeroNumberOfExtensionsMessagePskBinders = "PresharedKey exchange modes extension - invalid number of extensions (expected 1 because PresharedKeyExtension is present).";

		private const string sClientHelloLegacyVersionMustBeSetToTls12 = "The ClientHello legacy_version field must be set to 0x0303 (TLS 1.2).";

		private const string sEmptyAlpnExtensionDataNotAllowed = "Application-Layer Protocol Negotiation extension (ALPN) - empty extension data is not allowed.";

		private const string sEmptySniExtensionDataNotAllowed = "Server Name Indication extension (SNI) - empty extension data is not allowed.";
		private const string sNotUniqueSniExtension = "Server Name Indication extension - server name types shall be unique.";

		private const string sNotValidPublicKeyShare = "KeyShare extension - invalid client key share (public key).";

		private readonly vznxw m_hashServiceProvider;
		private readonly rxrwc m_keyShareGenerator;
		private readonly TlsServerNegotiationRunner m_runner;

		public States_Server_ReceivedClientHello(
			aegoi context,
			dhicd options,
			wvnxt previous,
			vznxw hashServiceProvider,
			tjbis randomBytesGenerator,
			rxrwc keyShareGenerator,
			ueaut keyScheduleService,
			hqhmq certificateService,
			ddovx serverVerifyFinishedDataService,
			fbflw tlsConnectionInfo)
			: base(context, options, previous, zfcqq.ezidm)
		{
			if (hashServiceProvider == null)
				throw new ArgumentNullException("hashServiceProvider");

			if (keyShareGenerator == null)
				throw new ArgumentNullException("keyShareGenerator");

			m_hashServiceProvider = hashServiceProvider;
			m_keyShareGenerator = keyShareGenerator;
			m_runner = new TlsServerNegotiationRunner(randomBytesGenerator, keyShareGenerator, keyScheduleService, certificateService, serverVerifyFinishedDataService, tlsConnectionInfo);
		}

		/// <summary>
		/// Entered from gxtoq, which has already recorded the ClientHello: the state puts itself on
		/// the shared stack and processes the latest recorded hello.
		/// </summary>
		protected override enxxq<lygyn> qnhjf(yclbn message)
		{
			enxxq<lygyn> entered = base.qnhjf(message);
			if (entered.upylm)
				return entered;

			return ProcessClientHello(kcaph.ybkkv());
		}

		/// <summary>
		/// The second ClientHello, sent in answer to this state's HelloRetryRequest.
		/// </summary>
		protected override enxxq<lygyn> wkbmq(jklav message)
		{
			enxxq<ekxze> recorded = yelwm(message);
			if (recorded.upylm)
				return recorded.spvvk;

			return ProcessClientHello(message);
		}

		private enxxq<lygyn> ProcessClientHello(jklav message)
		{
			// The checks run in order and the first error stops the chain.
			enxxq<njvcl> check = CheckLegacyVersion(message);
			if (check.upylm)
				return check.spvvk;

			check = CheckSupportedVersionExtension(message);
			if (check.upylm)
				return check.spvvk;

			check = CheckLegacyCompression(message);
			if (check.upylm)
				return check.spvvk;

			enxxq<rhmoy<swtir>> sniExtension = ParseSniExtension(message);
			if (sniExtension.upylm)
				return sniExtension.spvvk;

			check = CheckAlpnExtension(message);
			if (check.upylm)
				return check.spvvk;

			// No server-side ticket store exists, so an offered pre-shared key is never accepted
			// and a full handshake follows; the offer must still be well formed.
			check = CheckPreSharedKeyExtension(message);
			if (check.upylm)
				return check.spvvk;

			efvwe options = ldqyv;

			enxxq<StandardCipherSuite> cipherSuite = SelectCipherSuite(message, options);
			if (cipherSuite.upylm)
				return cipherSuite.spvvk;

			enxxq<NamedGroupSelection> namedGroupSelection = SelectNamedGroup(message, options);
			if (namedGroupSelection.upylm)
				return namedGroupSelection.spvvk;

			enxxq<twqcv<jhjqd>> commonAlgorithms = SelectSignatureAlgorithms(message, options);
			if (commonAlgorithms.upylm)
				return commonAlgorithms.spvvk;

			twqcv<jhjqd> certificateSignatureAlgorithms = GetCertificateSignatureAlgorithms(message);

			NamedGroupSelection selection = namedGroupSelection.oxhih;
			if (!selection.KeyShare.hwmbj)
				return SendHelloRetryRequest(message, cipherSuite.oxhih, selection.Group);

			// After a retry request the second greeting must carry a share for the group that
			// request named.
			if (bgxui.hwmbj && GetHelloRetryGroup(bgxui.ybkkv()) != selection.Group)
				return wahgh.hxvta("ServerReceivedClientHelloState/selectNamedGroup - " + sUpdatedSecondClientHelloMustSelectGroupHelloRetry);

			LogNegotiation(selection.Group, cipherSuite.oxhih);

			string serverName = GetServerName(sniExtension.oxhih);
			nelnu certificateChoice = SelectServerCertificates(message, serverName);
			return Negotiate(message, cipherSuite.oxhih, selection, commonAlgorithms.oxhih, certificateSignatureAlgorithms, serverName, sniExtension.oxhih, certificateChoice);
		}

		/// <summary>
		/// Builds the server flight through the runner and moves to xsopr with it.
		/// </summary>
		private enxxq<lygyn> Negotiate(jklav message, StandardCipherSuite cipherSuite, NamedGroupSelection selection, twqcv<jhjqd> signatureAlgorithms, twqcv<jhjqd> certificateSignatureAlgorithms, string serverName, rhmoy<swtir> serverNames, nelnu certificateChoice)
		{
			// Setting the transcript hash feeds it every message recorded so far: the ClientHello,
			// or after a retry the message hash of the first hello, the retry request and the
			// second hello.
			prtjh hash = m_hashServiceProvider.obmgb(cipherSuite);
			rzqfj = bwznh.auxjd<prtjh>(hash);

			List<qcgpq> messages = new List<qcgpq>();

			// The negotiated parameters are recorded for the later states: the client
			// certificate check (ectdy) and the handshake summary read them back.
			fcthy negotiated = new fcthy(wiwjy.vdfqy, cipherSuite, hash.iqnru, selection.KeyShare, rhmoy<ybese>.tlfzp, signatureAlgorithms, certificateSignatureAlgorithms,
				ndfjr<dnbik>(zutnx.vmduk).bmcfw(null), serverNames, certificateChoice.hgcdn, certificateChoice.sedhr);
			enxxq<ekxze> recordedParameters = yelwm(negotiated);
			if (recordedParameters.upylm)
				return recordedParameters.spvvk;

			kzpir = m_runner.ComputeEarlySecret(bivqk, hash, ldqyv);

			enxxq<ymzwh> keyShare = m_runner.SendServerHello(this, message, cipherSuite, selection.Group, messages);
			if (keyShare.upylm)
				return keyShare.spvvk;

			vnjnr handshakeSecret = m_runner.ComputeHandshakeSecret(kzpir.ybkkv(), hash, keyShare.oxhih, selection.KeyShare.ybkkv(), selection.Group, cipherSuite);
			kzpir = handshakeSecret;

			enxxq<List<qcgpq>> sent = m_runner.SendEncryptedExtensions(this, serverName, certificateChoice.sedhr, messages, handshakeSecret);
			if (sent.upylm)
				return sent.spvvk;

			if (ndfjr<dnbik>(zutnx.vmduk).mqypa<bool>(start => start.vgiot(), () => false))
			{
				sent = m_runner.SendCertificateRequest(this, messages, handshakeSecret);
				if (sent.upylm)
					return sent.spvvk;
			}

			twqcv<Rebex.Security.Certificates.CertificateChain> chains = certificateChoice.hgcdn;
			enxxq<rhmoy<Rebex.Security.Certificates.CertificateChain>> certificateChain = gbidb.iiqja(
				rhmoy<xnlnt>.tlfzp, chains, handshakeSecret, false, messages, m_runner.CertificateService, hash, this,
				signatureAlgorithms, certificateSignatureAlgorithms, uztiw);
			if (certificateChain.upylm)
				return certificateChain.spvvk;

			sent = gbidb.faoel(messages, false, m_runner.ComputeVerifyData, handshakeSecret, false, hash, this);
			if (sent.upylm)
				return sent.spvvk;

			if (certificateChain.oxhih.hwmbj)
				qdnua = m_runner.StoreCertificateChain(certificateChain.oxhih.ybkkv());

			// The application secrets cover the transcript up to the server Finished. The server
			// then writes under them while it still reads the client's flight under the handshake
			// secrets; ectdy separates the two again.
			vnjnr applicationSecret = m_runner.ComputeApplicationSecret(handshakeSecret, hash);
			kzpir = applicationSecret;
			kzpir = m_runner.CombineSecrets(handshakeSecret, applicationSecret);

			m_runner.UpdateConnectionInfo(serverName, selection.Group, cipherSuite);

			jsmof nextState = tfcpe.wnibj(this, zfcqq.xsopr, ikfau);
			return new lygyn(nextState, (ajaat<qcgpq>)messages.ToArray());
		}

		private enxxq<lygyn> SendHelloRetryRequest(jklav message, StandardCipherSuite cipherSuite, NamedGroup namedGroup)
		{
			// Only one retry request is allowed per handshake: a second greeting that still lacks
			// a share for the requested group is an illegal parameter.
			if (bgxui.hwmbj)
				return wahgh.hxvta("ServerReceivedClientHelloState/createHelloRetryRequest - " + sUpdatedSecondClientHelloMustSelectGroupHelloRetry);

			uztiw.okazy(LogLevel.Info, "TLS", "Sending Hello Retry Request.");

			// The greeting is replaced in the transcript by its message hash under the chosen
			// suite's hash; the transcript hash itself is set up once the ServerHello is built.
			using (HashingAlgorithm hashingAlgorithm = m_hashServiceProvider.xoeij(m_hashServiceProvider.ffgxl(cipherSuite)))
			{
				message.hdqpo(hashingAlgorithm);
			}

			// The retry request has the form of a ServerHello with legacy version 0x0303, the
			// fixed retry random, the client's own legacy session id echoed back and compression
			// method 0.
			zyngk extensions = new zyngk();
			prpsh supportedVersions = new prpsh(new ajaat<wiwjy>(wiwjy.vdfqy), zutnx.xqjsn);
			extensions.Add(supportedVersions.mgmcj, supportedVersions);
			grxqn keyShare = new grxqn((twqcv<byte>)new byte[] { 0, 2, (byte)((ushort)namedGroup >> 8), (byte)namedGroup }, zutnx.xqjsn);
			extensions.Add(keyShare.mgmcj, keyShare);

			npdwn helloRetryRequest = new npdwn(wiwjy.sdien, (twqcv<byte>)(byte[])azhqy.rfjhe.Clone(), message.nityq, (ushort)cipherSuite, 0, extensions);

			enxxq<ekxze> serialized = lelwx(helloRetryRequest);
			if (serialized.upylm)
				return serialized.spvvk;

			enxxq<ekxze> recorded = yelwm(helloRetryRequest);
			if (recorded.upylm)
				return recorded.spvvk;

			return new lygyn(this, (ekxze)helloRetryRequest);
		}

		private void LogNegotiation(NamedGroup group, StandardCipherSuite cipherSuite)
		{
			uztiw.vpsme(LogLevel.Info, "TLS", "Negotiating {0}, {1}, {2}.",
				ryxku.rrqei(wiwjy.vdfqy),
				ryxku.pgnew(group),
				ryxku.bghea(cipherSuite));
		}

		private static NamedGroup GetHelloRetryGroup(npdwn helloRetryRequest)
		{
			return helloRetryRequest.lhdue(gnrok.poyoi).ybkkv().ecnzz<grxqn>().cmxdc;
		}

		private static enxxq<rhmoy<swtir>> ParseSniExtension(jklav message)
		{
			rhmoy<qiird> extension = message.lhdue(gnrok.mvkvg);
			if (extension.jjcvu)
				return rhmoy<swtir>.tlfzp;

			swtir serverNameList = extension.ybkkv().ecnzz<swtir>();

			// A server name extension must carry at least one name, and each name type may appear
			// only once.
			if (serverNameList.bfrpl())
				return wahgh.hxvta("ServerReceivedClientHelloState/parseSniExtension - " + sEmptySniExtensionDataNotAllowed);

			if (!serverNameList.htntx)
				return wahgh.hxvta("ServerReceivedClientHelloState/parseSniExtension - " + sNotUniqueSniExtension);

			return new rhmoy<swtir>(serverNameList);
		}

		private static enxxq<njvcl> CheckAlpnExtension(jklav message)
		{
			rhmoy<qiird> extension = message.lhdue(gnrok.ppsye);
			if (extension.jjcvu)
				return njvcl.hxcng;

			// An ALPN extension that is present but has no protocol names is rejected rather than
			// ignored.
			if (extension.ybkkv().ecnzz<uixvz>().wfigg.uowbn)
				return wahgh.hxvta("ServerReceivedClientHelloState/parseAlpnExtension - " + sEmptyAlpnExtensionDataNotAllowed);

			return njvcl.hxcng;
		}

		private static enxxq<njvcl> CheckPreSharedKeyExtension(jklav message)
		{
			if (message.lhdue(gnrok.sbkss).jjcvu)
				return njvcl.hxcng;

			// The pre-shared-key extension must be the very last extension.
			rhmoy<qiird> lastExtension = message.dtdvq;
			if (lastExtension.jjcvu || lastExtension.ybkkv().mgmcj != gnrok.sbkss)
				return wahgh.hxvta("ServerReceivedClientHelloState/trySelectPskSessionTicket - " + sPskMustBeLast);

			// Offering a pre-shared key without the key exchange modes extension fails the
			// handshake (RFC 8446, 4.2.9).
			if (message.lhdue(gnrok.besde).jjcvu)
				return wahgh.dduhd("ServerReceivedClientHelloState/trySelectPskSessionTicket - " + sNonZeroNumberOfExtensionsMessagePskBinders);

			return njvcl.hxcng;
		}

		private static enxxq<njvcl> CheckSupportedVersionExtension(jklav message)
		{
			rhmoy<qiird> extension = message.lhdue(gnrok.vnoen);
			if (extension.jjcvu)
				return wahgh.dduhd("ServerReceivedClientHelloState/checkSupportedVersionExtension - " + sZeroNumberOfExtensionsMessageSupportedVersions);

			prpsh supportedVersions = extension.ybkkv().ecnzz<prpsh>();
			if (supportedVersions.fltww.uowbn)
				return wahgh.hxvta("ServerReceivedClientHelloState/checkSupportedVersionExtension - " + sInvalidVersionsSupportedVersions);

			// The version extension passes only when it lists TLS 1.3; a list of older versions
			// alone fails the handshake with protocol_version (RFC 8446, 4.2.1).
			if (supportedVersions.fltww.Contains(wiwjy.vdfqy))
				return njvcl.hxcng;

			return wahgh.vkxwy("ServerReceivedClientHelloState/checkSupportedVersionExtension - " + sExpectedTls13SupportedVersions, Rebex.Net.Tls13.AlertProtocol.AlertDescription.ProtocolVersion, null);
		}

		private static enxxq<njvcl> CheckLegacyCompression(jklav message)
		{
			// The legacy compression list must be exactly one byte, set to zero.
			if (message.slvhp.qbpqu != 1 || message.slvhp[0] != 0)
				return wahgh.hxvta("ServerReceivedClientHelloState/checkLegacyCompression - " + sClientHelloLegacyCompressionMethodMustBeOneZeroByte);

			return njvcl.hxcng;
		}

		private static enxxq<njvcl> CheckLegacyVersion(jklav message)
		{
			if (message.mzcge != wiwjy.sdien)
				return wahgh.hxvta("ServerReceivedClientHelloState/checkLegacyVersion - " + sClientHelloLegacyVersionMustBeSetToTls12);

			return njvcl.hxcng;
		}

		/// <summary>
		/// Offers the requested server name and the client's application protocols to the
		/// owner's certificate provider, which hands them on to the ClientHelloReceived handlers;
		/// the chains and the protocol chosen there are the ones the flight uses.
		/// </summary>
		private nelnu SelectServerCertificates(jklav message, string serverName)
		{
			ajaat<string> protocols = message.lhdue(gnrok.ppsye).mqypa<ajaat<string>>(extension => extension.ecnzz<uixvz>().wfigg, () => zeayk.dbkll<string>());
			nelnu choice = new nelnu(serverName, protocols, true);
			fzgyy provider = ikfau.oxxhz;
			if (provider != null)
			{
				provider.yqzwt(choice);
			}
			else
			{
				choice.njkbj(ldqyv.warjr.mqypa<twqcv<Rebex.Security.Certificates.CertificateChain>>(
					parameters => (twqcv<Rebex.Security.Certificates.CertificateChain>)parameters.qkalw,
					() => twqcv<Rebex.Security.Certificates.CertificateChain>.nmkwy));
				choice.hgcdn = choice.wpmhi;
			}
			return choice;
		}

		private static string GetServerName(rhmoy<swtir> serverNameList)
		{
			if (serverNameList.jjcvu)
				return null;

			// Only the first entry of the server name list is reported; the list was already
			// checked to be non-empty and unique.
			return serverNameList.ybkkv().vxcpf.First().qxmwm;
		}

		private static enxxq<twqcv<jhjqd>> SelectSignatureAlgorithms(jklav message, efvwe options)
		{
			rhmoy<qiird> extension = message.lhdue(gnrok.tbrvj);
			if (extension.jjcvu)
				return wahgh.dduhd("ServerReceivedClientHelloState/selectSignatureAlgorithms - " + sZeroNumberOfExtensionsSignatureAlgorithms);

			twqcv<jhjqd> clientAlgorithms = extension.ybkkv().ecnzz<najbd>().pgqmt;
			// Only algorithms both the server allows and the client offers are kept, in the
			// server's order.
			jhjqd[] commonAlgorithms = options.jbslm.Intersect(clientAlgorithms).ToArray();

			if (commonAlgorithms.Length == 0)
				return wahgh.yxzma("ServerReceivedClientHelloState/selectSignatureAlgorithms - " + sNoCommonSignatureErrorMessage);

			return (twqcv<jhjqd>)commonAlgorithms;
		}

		private static twqcv<jhjqd> GetCertificateSignatureAlgorithms(jklav message)
		{
			// If the client sent no separate list for certificate signatures, its general
			// signature algorithm list is used in its place.
			rhmoy<qiird> extension = message.lhdue(gnrok.aaxza);
			if (extension.jjcvu)
				extension = message.lhdue(gnrok.tbrvj);

			return extension.ybkkv().ecnzz<najbd>().pgqmt;
		}

		private enxxq<StandardCipherSuite> SelectCipherSuite(jklav message, efvwe options)
		{
			// After a retry request the second greeting must still offer the suite named in that
			// request, and that suite is reused as-is instead of being negotiated again.
			if (bgxui.hwmbj)
			{
				ushort helloRetryCipherSuite = bgxui.ybkkv().ccnrd;
				if (!message.vqkxd.tsqwi(helloRetryCipherSuite))
					return wahgh.yxzma("ServerReceivedClientHelloState/selectCipherSuite - " + sUpdatedSecondClientHelloMustSelectCipherSuiteHelloRetry);

				return (StandardCipherSuite)helloRetryCipherSuite;
			}

			twqcv<ushort> supportedCipherSuites = options.sfauq;
			// Without a retry the client's order decides: the first suite the client lists that
			// the server also allows is chosen.
			foreach (ushort cipherSuite in message.vqkxd)
			{
				if (supportedCipherSuites.tsqwi(cipherSuite) && m_hashServiceProvider.yunge((StandardCipherSuite)cipherSuite))
					return (StandardCipherSuite)cipherSuite;
			}

			return wahgh.yxzma("ServerReceivedClientHelloState/selectCipherSuite - " + sNoCommonCipherSuiteErrorMessage);
		}

		private enxxq<NamedGroupSelection> SelectNamedGroup(jklav message, efvwe options)
		{
			rhmoy<qiird> supportedGroupsExtension = message.lhdue(gnrok.qxqkn);
			rhmoy<qiird> keyShareExtension = message.lhdue(gnrok.poyoi);

			if (keyShareExtension.jjcvu)
				return wahgh.dduhd("ServerReceivedClientHelloState/selectNamedGroup - " + sZeroNumberOfExtensionsMessageKeyShare);

			if (supportedGroupsExtension.jjcvu)
				return wahgh.dduhd("ServerReceivedClientHelloState/selectNamedGroup - " + sZeroNumberOfExtensionsMessageSupportedGroups);

			ajaat<shhxp> clientShares = keyShareExtension.ybkkv().ecnzz<hotze>().uoyxw;

			// The client's groups in its preference order, kept only if the server allows them.
			NamedGroup[] commonGroups = supportedGroupsExtension.ybkkv().ecnzz<tionk>().uduub
				.Where(group => options.niifj.tsqwi(group))
				.ToArray();

			if (commonGroups.Length == 0)
				return wahgh.yxzma("ServerReceivedClientHelloState/selectNamedGroup - " + sNoCommonNamedGroupErrorMessage);

			// A common group the client already sent a share for is preferred, so no retry is
			// needed; otherwise the client's first common group is asked for by a retry request.
			NamedGroup selectedGroup = commonGroups[0];
			foreach (shhxp share in clientShares)
			{
				if (commonGroups.Contains(share.wgfta))
				{
					selectedGroup = share.wgfta;
					break;
				}
			}

			shhxp[] matchingShares = clientShares.Where(share => share.wgfta == selectedGroup).ToArray();

			if (matchingShares.Length == 0)
				return new NamedGroupSelection(selectedGroup, rhmoy<shhxp>.tlfzp);

			// More than one share for the same group is rejected, so a client cannot send two
			// competing public keys.
			if (matchingShares.Length != 1)
				return wahgh.hxvta("ServerReceivedClientHelloState/selectNamedGroup - " + sDuplicateKeyShare);

			shhxp entry = matchingShares[0];
			// The client's public key is checked before it is used.
			if (!m_keyShareGenerator.jylxk(entry.wgfta, entry.frkig))
				return wahgh.hxvta("ServerReceivedClientHelloState/selectNamedGroup - " + sNotValidPublicKeyShare);

			return new NamedGroupSelection(selectedGroup, entry);
		}

		private struct NamedGroupSelection
		{
			public NamedGroupSelection(NamedGroup group, rhmoy<shhxp> keyShare) : this()
			{
				Group = group;
				KeyShare = keyShare;
			}

			public NamedGroup Group { get; private set; }

			public rhmoy<shhxp> KeyShare { get; private set; }
		}
	}
}
