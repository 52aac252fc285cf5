/*
 * Server state ezidm: the ClientHello has been received. It checks the hello (legacy version,
 * supported_versions, compression, server name, ALPN, pre_shared_key placement), selects the
 * cipher suite, the key exchange group and the signature algorithms, and then either answers with
 * a HelloRetryRequest and waits here for the second ClientHello, or has TlsServerNegotiationRunner
 * build the server flight and moves on to xsopr. An offered ticket this server issued (found in
 * the ticket store, still valid, with a verified binder) resumes the session in psk_dhe_ke mode,
 * or in psk_ke mode (no key share, RFC 8446 4.2.9) when only that mode is allowed by both sides or
 * the client sent no share psk_dhe_ke could use without a retry request: the early secret comes
 * from its PSK and Certificate/CertificateVerify are left out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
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
		private const string sInvalidPskBinder = "PresharedKey extension - the binder of the selected identity is not valid.";

		private const string sClientHelloLegacyVersionMustBeSetToTls12 = "The ClientHello legacy_version field must be set to 0x0303 (TLS 1.2).";

		private const string sEmptyAlpnExtensionDataNotAllowed = "Application-Layer Protocol Negotiation extension (ALPN) - empty extension data is not allowed.";

		private const string sEmptySniExtensionDataNotAllowed = "Server Name Indication extension (SNI) - empty extension data is not allowed.";
		private const string sNotUniqueSniExtension = "Server Name Indication extension - server name types shall be unique.";

		private const string sNotValidPublicKeyShare = "KeyShare extension - invalid client key share (public key).";

		private readonly vznxw m_hashServiceProvider;
		private readonly rxrwc m_keyShareGenerator;
		private readonly TlsServerNegotiationRunner m_runner;
		private readonly pmtqv m_ticketService;
		private readonly ervmj m_binderService;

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
			fbflw tlsConnectionInfo,
			pmtqv serverPskSessionTicketService,
			ervmj binderService)
			: base(context, options, previous, zfcqq.ezidm)
		{
			if (hashServiceProvider == null)
				throw new ArgumentNullException("hashServiceProvider");

			if (keyShareGenerator == null)
				throw new ArgumentNullException("keyShareGenerator");

			if (serverPskSessionTicketService == null)
				throw new ArgumentNullException("serverPskSessionTicketService");

			if (binderService == null)
				throw new ArgumentNullException("binderService");

			m_hashServiceProvider = hashServiceProvider;
			m_keyShareGenerator = keyShareGenerator;
			m_ticketService = serverPskSessionTicketService;
			m_binderService = binderService;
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

			return ProcessClientHello(kcaph.Value());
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

			// An offered pre-shared key must be well formed even when it is not accepted.
			check = CheckPreSharedKeyExtension(message);
			if (check.upylm)
				return check.spvvk;

			efvwe options = ldqyv;

			enxxq<StandardCipherSuite> cipherSuite = SelectCipherSuite(message, options);
			if (cipherSuite.upylm)
				return cipherSuite.spvvk;

			enxxq<twqcv<jhjqd>> commonAlgorithms = SelectSignatureAlgorithms(message, options);
			if (commonAlgorithms.upylm)
				return commonAlgorithms.spvvk;

			twqcv<jhjqd> certificateSignatureAlgorithms = GetCertificateSignatureAlgorithms(message);

			// The pre-shared key modes both the client and the server allow; psk_dhe_ke is
			// preferred when both are.
			bool pskDheKe = IsPskModeAllowed(message, options, PskKeyExchangeMode.psk_dhe_ke);
			bool pskKe = IsPskModeAllowed(message, options, PskKeyExchangeMode.psk_ke);

			// psk_ke needs no key share, so when the greeting has no share psk_dhe_ke could use
			// without a retry request, a ticket is looked for in psk_ke mode before the key share
			// is: an accepted one resumes without a share and without a retry request.
			if (pskKe && bgxui.NoValue && !(pskDheKe && HasCommonKeyShare(message, options)))
			{
				enxxq<rhmoy<ybese>> pskOnly = TrySelectPskSessionTicket(message, cipherSuite.oxhih, sniExtension.oxhih, options);
				if (pskOnly.upylm)
					return pskOnly.spvvk;

				if (pskOnly.oxhih.HasValue)
					return LogAndNegotiate(message, cipherSuite.oxhih, NamedGroupSelection.None, pskOnly.oxhih, PskKeyExchangeMode.psk_ke, commonAlgorithms.oxhih, certificateSignatureAlgorithms, sniExtension.oxhih);

				// No ticket fits; it is not looked for again in this greeting.
				pskKe = false;
			}

			enxxq<NamedGroupSelection> namedGroupSelection = SelectNamedGroup(message, options);
			if (namedGroupSelection.upylm)
				return namedGroupSelection.spvvk;

			NamedGroupSelection selection = namedGroupSelection.oxhih;
			if (!selection.KeyShare.HasValue)
				return SendHelloRetryRequest(message, cipherSuite.oxhih, selection.Group);

			// After a retry request the second greeting must carry a share for the group that
			// request named.
			if (bgxui.HasValue && GetHelloRetryGroup(bgxui.Value()) != selection.Group)
				return wahgh.hxvta("ServerReceivedClientHelloState/selectNamedGroup - " + sUpdatedSecondClientHelloMustSelectGroupHelloRetry);

			// The ticket is looked up only once no retry request is due, so a ticket offered in a
			// first greeting that is answered with a retry stays in the store for the second one.
			PskKeyExchangeMode mode = pskDheKe ? PskKeyExchangeMode.psk_dhe_ke : PskKeyExchangeMode.psk_ke;
			enxxq<rhmoy<ybese>> psk = pskDheKe || pskKe
				? TrySelectPskSessionTicket(message, cipherSuite.oxhih, sniExtension.oxhih, options)
				: rhmoy<ybese>.tlfzp;
			if (psk.upylm)
				return psk.spvvk;

			// In psk_ke mode the client's share is not used.
			if (psk.oxhih.HasValue && mode == PskKeyExchangeMode.psk_ke)
				selection = NamedGroupSelection.None;

			return LogAndNegotiate(message, cipherSuite.oxhih, selection, psk.oxhih, mode, commonAlgorithms.oxhih, certificateSignatureAlgorithms, sniExtension.oxhih);
		}

		/// <summary>
		/// Logs the negotiated parameters, lets the owner choose the certificates and negotiates;
		/// psk is empty for a full handshake, and mode is the key exchange mode of an accepted
		/// ticket.
		/// </summary>
		private enxxq<lygyn> LogAndNegotiate(jklav message, StandardCipherSuite cipherSuite, NamedGroupSelection selection, rhmoy<ybese> psk, PskKeyExchangeMode mode, twqcv<jhjqd> signatureAlgorithms, twqcv<jhjqd> certificateSignatureAlgorithms, rhmoy<swtir> serverNames)
		{
			LogNegotiation(selection, cipherSuite, psk, mode);

			string serverName = GetServerName(serverNames);
			nelnu certificateChoice = SelectServerCertificates(message, serverName, psk.NoValue);
			return Negotiate(message, cipherSuite, selection, psk, signatureAlgorithms, certificateSignatureAlgorithms, serverName, serverNames, certificateChoice);
		}

		/// <summary>
		/// Builds the server flight through the runner and moves to xsopr with it. A resumed
		/// session (psk) authenticates by its ticket, so no CertificateRequest, Certificate or
		/// CertificateVerify is sent. A selection without a key share (psk_ke) sends none and
		/// derives the handshake secret from a zero input.
		/// </summary>
		private enxxq<lygyn> Negotiate(jklav message, StandardCipherSuite cipherSuite, NamedGroupSelection selection, rhmoy<ybese> psk, twqcv<jhjqd> signatureAlgorithms, twqcv<jhjqd> certificateSignatureAlgorithms, string serverName, rhmoy<swtir> serverNames, nelnu certificateChoice)
		{
			// Setting the transcript hash feeds it every message recorded so far: the ClientHello,
			// or after a retry the message hash of the first hello, the retry request and the
			// second hello.
			prtjh hash = m_hashServiceProvider.obmgb(cipherSuite);
			rzqfj = bwznh.auxjd<prtjh>(hash);

			List<qcgpq> messages = new List<qcgpq>();

			// The negotiated parameters are recorded for the later states: the client
			// certificate check (ectdy) and the handshake summary read them back.
			fcthy negotiated = new fcthy(wiwjy.vdfqy, cipherSuite, hash.iqnru, selection.KeyShare, psk, signatureAlgorithms, certificateSignatureAlgorithms,
				ndfjr<dnbik>(zutnx.vmduk).bmcfw(null), serverNames, certificateChoice.hgcdn, certificateChoice.sedhr);
			enxxq<ekxze> recordedParameters = yelwm(negotiated);
			if (recordedParameters.upylm)
				return recordedParameters.spvvk;

			// The resumed ticket goes into this handshake's summary, so the tickets issued next
			// live no longer than it does.
			if (psk.HasValue)
				eptlo = psk.Value().dzlsh;

			kzpir = m_runner.ComputeEarlySecret(bivqk, hash, ldqyv, psk);

			NamedGroup? group = selection.KeyShare.HasValue ? selection.Group : (NamedGroup?)null;
			enxxq<rhmoy<ymzwh>> keyShare = m_runner.SendServerHello(this, message, cipherSuite, group, psk, messages);
			if (keyShare.upylm)
				return keyShare.spvvk;

			vnjnr handshakeSecret = m_runner.ComputeHandshakeSecret(kzpir.Value(), hash, keyShare.oxhih, selection.KeyShare, group, cipherSuite);
			kzpir = handshakeSecret;

			enxxq<List<qcgpq>> sent = m_runner.SendEncryptedExtensions(this, serverName, certificateChoice.sedhr, messages, handshakeSecret);
			if (sent.upylm)
				return sent.spvvk;

			// A resumed session keeps the certificate its ticket was issued under.
			rhmoy<Rebex.Security.Certificates.CertificateChain> localChain = psk.HasValue ? psk.Value().dzlsh.pnihi.xiwba : rhmoy<Rebex.Security.Certificates.CertificateChain>.tlfzp;
			if (psk.NoValue)
			{
				if (ndfjr<dnbik>(zutnx.vmduk).mqypa<bool>(start => start.IsCertRequestRequired(), () => false))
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
				localChain = certificateChain.oxhih;
			}

			sent = gbidb.faoel(messages, false, m_runner.ComputeVerifyData, handshakeSecret, false, hash, this);
			if (sent.upylm)
				return sent.spvvk;

			if (localChain.HasValue)
				qdnua = m_runner.StoreCertificateChain(localChain.Value());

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
			if (bgxui.HasValue)
				return wahgh.hxvta("ServerReceivedClientHelloState/createHelloRetryRequest - " + sUpdatedSecondClientHelloMustSelectGroupHelloRetry);

			uztiw.okazy(LogLevel.Info, "TLS", "Sending Hello Retry Request.");

			// The greeting is replaced in the transcript by its message hash under the chosen
			// suite's hash; the transcript hash itself is set up once the ServerHello is built.
			using (HashingAlgorithm hashingAlgorithm = m_hashServiceProvider.xoeij(m_hashServiceProvider.ffgxl(cipherSuite)))
			{
				message.SetBinderHash(hashingAlgorithm);
			}

			// The retry request has the form of a ServerHello with legacy version 0x0303, the
			// fixed retry random, the client's own legacy session id echoed back and compression
			// method 0.
			zyngk extensions = new zyngk();
			prpsh supportedVersions = new prpsh(new ajaat<wiwjy>(wiwjy.vdfqy), zutnx.xqjsn);
			extensions.Add(supportedVersions.mgmcj, supportedVersions);
			grxqn keyShare = new grxqn((twqcv<byte>)new byte[] { 0, 2, (byte)((ushort)namedGroup >> 8), (byte)namedGroup }, zutnx.xqjsn);
			extensions.Add(keyShare.mgmcj, keyShare);

			npdwn helloRetryRequest = new npdwn(wiwjy.sdien, (twqcv<byte>)(byte[])azhqy.HrrRandom.Clone(), message.nityq, (ushort)cipherSuite, 0, extensions);

			enxxq<ekxze> serialized = lelwx(helloRetryRequest);
			if (serialized.upylm)
				return serialized.spvvk;

			enxxq<ekxze> recorded = yelwm(helloRetryRequest);
			if (recorded.upylm)
				return recorded.spvvk;

			return new lygyn(this, (ekxze)helloRetryRequest);
		}

		private void LogNegotiation(NamedGroupSelection selection, StandardCipherSuite cipherSuite, rhmoy<ybese> psk, PskKeyExchangeMode mode)
		{
			uztiw.vpsme(LogLevel.Info, "TLS", "Negotiating {0}, {1}, {2}.",
				ryxku.rrqei(wiwjy.vdfqy),
				ryxku.pgnew(selection.KeyShare.HasValue ? selection.Group : (NamedGroup?)null),
				ryxku.bghea(cipherSuite));

			if (psk.HasValue)
			{
				zqoqt ticket = psk.Value().dzlsh;
				uztiw.vpsme(LogLevel.Info, "TLS", "Resuming session using PSK ticket in {0} mode (created: {1:yyyy-MM-dd HH:mm:ss}, valid to: {2:yyyy-MM-dd HH:mm:ss}).",
					mode == PskKeyExchangeMode.psk_ke ? "psk_ke" : "psk_dhe_ke", ticket.qjdbp, ticket.hvmic);
			}
		}

		/// <summary>
		/// True when the client offers a pre-shared key with this key exchange mode and
		/// TlsParameters allow the mode (RFC 8446, 4.2.9).
		/// </summary>
		private static bool IsPskModeAllowed(jklav message, efvwe options, PskKeyExchangeMode mode)
		{
			if (message.FirstOccurrence(gnrok.sbkss).NoValue || !options.nqptt.Contains(mode))
				return false;

			bqfoe modes = message.FirstOccurrence(gnrok.besde).Value().ecnzz<bqfoe>();
			return mode == PskKeyExchangeMode.psk_ke ? modes.perxh() : modes.chhnq();
		}

		/// <summary>
		/// True when the client sent a share for a group it supports and the server allows, so
		/// SelectNamedGroup chooses a share and no retry request is needed.
		/// </summary>
		private static bool HasCommonKeyShare(jklav message, efvwe options)
		{
			rhmoy<qiird> supportedGroupsExtension = message.FirstOccurrence(gnrok.qxqkn);
			rhmoy<qiird> keyShareExtension = message.FirstOccurrence(gnrok.poyoi);
			if (supportedGroupsExtension.NoValue || keyShareExtension.NoValue)
				return false;

			twqcv<NamedGroup> clientGroups = supportedGroupsExtension.Value().ecnzz<tionk>().uduub;
			return keyShareExtension.Value().ecnzz<hotze>().uoyxw
				.Any(share => options.niifj.tsqwi(share.wgfta) && clientGroups.tsqwi(share.wgfta));
		}

		/// <summary>
		/// Looks the offered identities up in the ticket store, in the client's order, and accepts
		/// the first ticket that uses the hash of the chosen suite, is still valid, is no older
		/// than its lifetime by the client's own count, and was issued for the server name this
		/// greeting asks for. The accepted ticket is taken out of the store (single use) and its
		/// binder must then verify (RFC 8446, 4.2.11), or the handshake fails with decrypt_error.
		/// The caller has checked that the client and TlsParameters allow a common key exchange
		/// mode; when no ticket fits, a full handshake follows.
		/// </summary>
		private enxxq<rhmoy<ybese>> TrySelectPskSessionTicket(jklav message, StandardCipherSuite cipherSuite, rhmoy<swtir> serverNames, efvwe options)
		{
			rhmoy<qiird> pskExtension = message.FirstOccurrence(gnrok.sbkss);
			if (pskExtension.NoValue)
				return rhmoy<ybese>.tlfzp;

			bqfoe modes = message.FirstOccurrence(gnrok.besde).Value().ecnzz<bqfoe>();

			mpakj offered = pskExtension.Value().ecnzz<yzajj>().cnjnf;
			HashingAlgorithmId hashAlgorithm = m_hashServiceProvider.ffgxl(cipherSuite);
			for (int index = 0; index < offered.ozjis.jusok; index++)
			{
				fkrpg identity = offered.ozjis[index];
				rhmoy<zqoqt> found = m_ticketService.hoyuk(identity.Identity);
				if (found.NoValue)
					continue;

				zqoqt ticket = found.Value();
				if (ticket.vklrl.ypcji != hashAlgorithm || !ticket.aiamo || !IsTicketAgeValid(ticket, identity) || !IsServerNameMatching(ticket, serverNames) || !IsServerCertificateMatching(ticket, options))
					continue;

				// Another connection may have taken the same ticket meanwhile.
				if (m_ticketService.cxzhv(identity.Identity).NoValue || !ticket.dtcui())
					continue;

				hepbv binder = offered.mhcit[index];
				if (!IsBinderValid(message, ticket, binder, options))
					return wahgh.ylkrr("ServerReceivedClientHelloState/trySelectPskSessionTicket - " + sInvalidPskBinder);

				return new rhmoy<ybese>(new ybese(ticket, binder, index, modes));
			}

			return rhmoy<ybese>.tlfzp;
		}

		/// <summary>
		/// The client's age of the ticket is its obfuscated age less the ticket's age_add, in
		/// milliseconds; a client must not use a ticket older than the lifetime it was given.
		/// </summary>
		private static bool IsTicketAgeValid(zqoqt ticket, fkrpg identity)
		{
			uint clientAge = unchecked(identity.ObfuscatedTicketAge - ticket.dadri.eacdm);
			return clientAge <= (ulong)ticket.dadri.eaxiz * 1000UL;
		}

		/// <summary>
		/// A ticket resumes only on a server that still has the certificate it was issued under
		/// (the ticket store is shared by every server of the process).
		/// </summary>
		private static bool IsServerCertificateMatching(zqoqt ticket, efvwe options)
		{
			rhmoy<Rebex.Security.Certificates.CertificateChain> issuedUnder = ticket.pnihi.xiwba;
			if (issuedUnder.NoValue || issuedUnder.Value().LeafCertificate == null || options.warjr.NoValue)
				return false;
			string thumbprint = issuedUnder.Value().LeafCertificate.Thumbprint;
			return options.warjr.Value().qkalw.Any(chain => chain != null && chain.LeafCertificate != null && chain.LeafCertificate.Thumbprint == thumbprint);
		}

		/// <summary>
		/// A ticket issued for a server name resumes only a greeting asking for one of its names;
		/// a ticket issued without a name resumes only a greeting without one.
		/// </summary>
		private static bool IsServerNameMatching(zqoqt ticket, rhmoy<swtir> serverNames)
		{
			ajaat<cqquw> ticketNames = ticket.vklrl.jsqax;
			if (serverNames.NoValue)
				return ticketNames.uowbn;

			ajaat<cqquw> requested = serverNames.Value().vxcpf;
			return ((IEnumerable<cqquw>)ticketNames).Any(name => ((IEnumerable<cqquw>)requested).Contains(name));
		}

		/// <summary>
		/// The binder is an HMAC under the ticket's binder key over the transcript up to this
		/// greeting without its binders: after a retry request the message hash of the first
		/// greeting and the retry request come first.
		/// </summary>
		private bool IsBinderValid(jklav message, zqoqt ticket, hepbv binder, efvwe options)
		{
			List<byte> transcript = new List<byte>();
			foreach (ekxze recorded in ohvkj)
			{
				if (recorded.IsPseudoMessage)
					continue;
				if ((object)recorded == (object)message)
					break;
				transcript.AddRange(recorded.llgxb.ladlc());
			}
			transcript.AddRange(message.TruncatedContent.ladlc());

			ajaat<sivge> candidates = m_ticketService.qjvou(ticket, twqcv<byte>.nmkwy, options.uohal());
			sivge candidate = candidates.mqczr;
			try
			{
				hepbv expected = m_binderService.sqwji((qebve)candidate.vrkqd.zbcdl.jnddo, (twqcv<byte>)transcript.ToArray(), ticket.vklrl.ypcji);
				return CryptographicOperations.FixedTimeEquals(expected.Value.ladlc(), binder.Value.ladlc());
			}
			finally
			{
				candidate.jhoox();
			}
		}

		private static NamedGroup GetHelloRetryGroup(npdwn helloRetryRequest)
		{
			return helloRetryRequest.FirstOccurrence(gnrok.poyoi).Value().ecnzz<grxqn>().cmxdc;
		}

		private static enxxq<rhmoy<swtir>> ParseSniExtension(jklav message)
		{
			rhmoy<qiird> extension = message.FirstOccurrence(gnrok.mvkvg);
			if (extension.NoValue)
				return rhmoy<swtir>.tlfzp;

			swtir serverNameList = extension.Value().ecnzz<swtir>();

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
			rhmoy<qiird> extension = message.FirstOccurrence(gnrok.ppsye);
			if (extension.NoValue)
				return njvcl.hxcng;

			// An ALPN extension that is present but has no protocol names is rejected rather than
			// ignored.
			if (extension.Value().ecnzz<uixvz>().wfigg.uowbn)
				return wahgh.hxvta("ServerReceivedClientHelloState/parseAlpnExtension - " + sEmptyAlpnExtensionDataNotAllowed);

			return njvcl.hxcng;
		}

		private static enxxq<njvcl> CheckPreSharedKeyExtension(jklav message)
		{
			if (message.FirstOccurrence(gnrok.sbkss).NoValue)
				return njvcl.hxcng;

			// The pre-shared-key extension must be the very last extension.
			rhmoy<qiird> lastExtension = message.LastExtension;
			if (lastExtension.NoValue || lastExtension.Value().mgmcj != gnrok.sbkss)
				return wahgh.hxvta("ServerReceivedClientHelloState/trySelectPskSessionTicket - " + sPskMustBeLast);

			// Offering a pre-shared key without the key exchange modes extension fails the
			// handshake (RFC 8446, 4.2.9).
			if (message.FirstOccurrence(gnrok.besde).NoValue)
				return wahgh.dduhd("ServerReceivedClientHelloState/trySelectPskSessionTicket - " + sNonZeroNumberOfExtensionsMessagePskBinders);

			return njvcl.hxcng;
		}

		private static enxxq<njvcl> CheckSupportedVersionExtension(jklav message)
		{
			rhmoy<qiird> extension = message.FirstOccurrence(gnrok.vnoen);
			if (extension.NoValue)
				return wahgh.dduhd("ServerReceivedClientHelloState/checkSupportedVersionExtension - " + sZeroNumberOfExtensionsMessageSupportedVersions);

			prpsh supportedVersions = extension.Value().ecnzz<prpsh>();
			if (supportedVersions.ProtocolVersions.uowbn)
				return wahgh.hxvta("ServerReceivedClientHelloState/checkSupportedVersionExtension - " + sInvalidVersionsSupportedVersions);

			// The version extension passes only when it lists TLS 1.3; a list of older versions
			// alone fails the handshake with protocol_version (RFC 8446, 4.2.1).
			if (supportedVersions.ProtocolVersions.Contains(wiwjy.vdfqy))
				return njvcl.hxcng;

			return wahgh.vkxwy("ServerReceivedClientHelloState/checkSupportedVersionExtension - " + sExpectedTls13SupportedVersions, Rebex.Net.Tls13.AlertProtocol.AlertDescription.ProtocolVersion, null);
		}

		private static enxxq<njvcl> CheckLegacyCompression(jklav message)
		{
			// The legacy compression list must be exactly one byte, set to zero.
			if (message.CompressionMethods.Length != 1 || message.CompressionMethods[0] != 0)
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
		/// the chains and the protocol chosen there are the ones the flight uses. A resumed
		/// handshake (fullHandshake false) sends no chain, so the chains set there are not checked.
		/// </summary>
		private nelnu SelectServerCertificates(jklav message, string serverName, bool fullHandshake)
		{
			ajaat<string> protocols = message.FirstOccurrence(gnrok.ppsye).mqypa<ajaat<string>>(extension => extension.ecnzz<uixvz>().wfigg, () => zeayk.dbkll<string>());
			nelnu choice = new nelnu(serverName, protocols, fullHandshake);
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
			if (serverNameList.NoValue)
				return null;

			// Only the first entry of the server name list is reported; the list was already
			// checked to be non-empty and unique.
			return serverNameList.Value().vxcpf.First().qxmwm;
		}

		private static enxxq<twqcv<jhjqd>> SelectSignatureAlgorithms(jklav message, efvwe options)
		{
			rhmoy<qiird> extension = message.FirstOccurrence(gnrok.tbrvj);
			if (extension.NoValue)
				return wahgh.dduhd("ServerReceivedClientHelloState/selectSignatureAlgorithms - " + sZeroNumberOfExtensionsSignatureAlgorithms);

			twqcv<jhjqd> clientAlgorithms = extension.Value().ecnzz<najbd>().pgqmt;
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
			rhmoy<qiird> extension = message.FirstOccurrence(gnrok.aaxza);
			if (extension.NoValue)
				extension = message.FirstOccurrence(gnrok.tbrvj);

			return extension.Value().ecnzz<najbd>().pgqmt;
		}

		private enxxq<StandardCipherSuite> SelectCipherSuite(jklav message, efvwe options)
		{
			// After a retry request the second greeting must still offer the suite named in that
			// request, and that suite is reused as-is instead of being negotiated again.
			if (bgxui.HasValue)
			{
				ushort helloRetryCipherSuite = bgxui.Value().ccnrd;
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
			rhmoy<qiird> supportedGroupsExtension = message.FirstOccurrence(gnrok.qxqkn);
			rhmoy<qiird> keyShareExtension = message.FirstOccurrence(gnrok.poyoi);

			if (keyShareExtension.NoValue)
				return wahgh.dduhd("ServerReceivedClientHelloState/selectNamedGroup - " + sZeroNumberOfExtensionsMessageKeyShare);

			if (supportedGroupsExtension.NoValue)
				return wahgh.dduhd("ServerReceivedClientHelloState/selectNamedGroup - " + sZeroNumberOfExtensionsMessageSupportedGroups);

			ajaat<shhxp> clientShares = keyShareExtension.Value().ecnzz<hotze>().uoyxw;

			// The client's groups in its preference order, kept only if the server allows them.
			NamedGroup[] commonGroups = supportedGroupsExtension.Value().ecnzz<tionk>().uduub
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
			/// <summary>
			/// No group and no share: a ticket accepted in psk_ke mode.
			/// </summary>
			public static readonly NamedGroupSelection None = new NamedGroupSelection(NamedGroup.None, rhmoy<shhxp>.tlfzp);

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
