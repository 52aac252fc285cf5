/*
 * Checks a TLS 1.3 server's reply to the client's hello and moves the client handshake forward.
 * nyvjv branches on IsHelloRetryRequest. A normal ServerHello is checked for version, ALPN, legacy
 * session echo, compression, cipher suite, key share and PSK rules; the early and handshake
 * secrets are then derived and the negotiated cipher is recorded before moving to the next state.
 * A HelloRetryRequest is checked instead, and a rebuilt ClientHello is sent while this state is
 * kept. Steps feed one another through weexc.ounbe and weexc.ynenz, each carrying an anonymous
 * record of the values gathered so far. Inherited members bgxui (an earlier retry request), ugleg
 * (offered PSK tickets), rzqfj (cipher suite info) and kzpir (current secret) are shared state, so
 * their writers must run before their readers.
 */
namespace galnovex
{
	internal class iuoew:wvnxt
	{
		private readonly ervmj binderEntryService;
		private readonly fbflw tlsConnectionInfo;
		private readonly vznxw hashServiceProvider;
		private readonly ueaut keyScheduleService;
		/// <summary>
		/// Validates server public keys (jylxk) and creates a fresh key pair for the group a retry
		/// request names (gtbpd).
		/// </summary>
		private readonly rxrwc keyPairGenerator;
		private const string InvalidSupportedVersionsCount = "SupportedVersions extension - invalid number of extensions (expected 1).";
		private const string InvalidSelectedVersion = "SupportedVersions extension - SupportedVersions does not have valid SelectedVersion property.";
		private const string ExpectedTls13Version = "SupportedVersions extension - expected TLS 1.3 version.";
		private const string DuplicateHelloRetryRequest = "HelloRetryRequest message - received HelloRetryRequestMessage, but one was already processed.";
		private const string UnexpectedKeyShareEntry = "KeyShare extension - unexpected KeyShareEntry. KeyShareClientHello extension does not allow server entry.";
		private const string InvalidKeyShareCount = "KeyShare extension - invalid number of extensions (expected 1).";
		private const string KeyShareGroupMismatch = "KeyShare extension - KeyShareHelloRetryRequest.SelectedGroup != KeyShareServerHello.ServerShare.Group.";
		private const string UnexpectedCompressionMethod = "ServerHello message - unexpected LegacyCompressionMethod value.";
		private const string UnexpectedCipherSuite = "ServerHello message - unexpected CipherSuite value. ClientHello does not allow cipher suite.";
		private const string OldTlsVersionFlag = "ServerHello message - found old TLS version flag in the Random value.";
		private const string UnexpectedLegacySessionIdEcho = "ServerHello message - unexpected LegacySessionIdEcho value. ClientHello has different LegacySessionId value.";
		private const string AlpnNotAllowed = "AppLayerProtocolNegotiation extension is not allowed in ServerHello message.";
		private const string PresharedKeyNotAllowed = "PresharedKey extension is not allowed in ServerHello message.";
		private const string SelectedIdentityOutOfRange = "PresharedKeyExtension.SelectedIdentity out of range.";
		private const string PskHashMismatch = "Server hash algorithm in cipher suite does not match PSK ticket hash algorithm.";
		private const string PskDheKeNotAllowed = "ClientHello does not allow PskDHeKe in the PskKeyExchangeModesExtension, but ServerHello contains KeyServerShare extension.";
		private const string PskOnlyKeNotAllowed = "ClientHello does not allow Psk(only)ke in the PskKeyExchangeModesExtension, but ServerHello does not contain KeyServerShare extension.";
		private const string InvalidServerKeyShare = "KeyShare extension - invalid server key share (public key).";
		/// <summary>
		/// Passing null for the key pair generator, hash provider, binder service or connection
		/// info throws ArgumentNullException with that parameter's name. keyScheduleService is
		/// stored as given.
		/// </summary>
		public iuoew(aegoi connection, wvnxt previousState, dhicd configuration, rxrwc privatePublicKeyPairGenerator, vznxw hashServiceProvider, ueaut keyScheduleService, ervmj binderEntryService, fbflw tlsConnectionInfo):base(connection, configuration, previousState, zfcqq.hcjsb)
		{
			if (privatePublicKeyPairGenerator == null) {
				throw new System.ArgumentNullException("privatePublicKeyPairGenerator");
			}
			if (hashServiceProvider == null) {
				throw new System.ArgumentNullException("hashServiceProvider");
			}
			if (binderEntryService == null) {
				throw new System.ArgumentNullException("binderEntryService");
			}
			if (tlsConnectionInfo == null) {
				throw new System.ArgumentNullException("tlsConnectionInfo");
			}
			keyPairGenerator = privatePublicKeyPairGenerator;
			this.hashServiceProvider = hashServiceProvider;
			this.keyScheduleService = keyScheduleService;
			this.binderEntryService = binderEntryService;
			this.tlsConnectionInfo = tlsConnectionInfo;
		}
		protected override enxxq<lygyn> nyvjv(npdwn serverHello)
		{
			// IsHelloRetryRequest marks a HelloRetryRequest, which arrives as a ServerHello-shaped message and
			// takes the retry path.
			if (serverHello.IsHelloRetryRequest) {
				return bjtkt(serverHello);
			}
			// The version check runs first, and the ALPN check only runs after it yields a
			// version. The record keeps just the version, because the ALPN step only signals pass
			// or fail.
			var withVersion = weexc.ounbe(CheckServerHelloVersion(serverHello), version => CheckAlpnExtensionNotPresent(serverHello), (version, alpnChecked) => new { version });
			// kcaph supplies the ClientHello this reply answers, which later checks compare
			// against.
			var withClientHello = weexc.ounbe(withVersion, x => weexc.jelqm<jklav>(kcaph.Value()), (x, clientHello) => new { x.version, clientHello });
			// This step only needs jqtrb to yield a value, and the record passes through
			// unchanged.
			var currentClientHelloRead = weexc.ounbe(withClientHello, x => weexc.jelqm<jklav>(jqtrb.Value()), (x, currentClientHello) => x);
			// Yields the server's cipher suite once the legacy session echo and compression method
			// have passed.
			var withCipherSuite = weexc.ounbe(currentClientHelloRead, x => CheckServerHelloParameters(serverHello, x.clientHello), (x, cipherSuite) => new { x.version, x.clientHello, cipherSuite });
			// The result holds the server key share and the chosen PSK ticket, and either may be
			// absent.
			var withServerKeyShare = weexc.ounbe(withCipherSuite, x => ParseServerKeyShare(serverHello, x.clientHello), (x, serverKeyShare) => new { x.version, x.clientHello, x.cipherSuite, serverKeyShare });
			var pskModeChecked = weexc.ounbe(withServerKeyShare, x => CheckServerRespectsClientPskExchangeMode(x.serverKeyShare, x.clientHello), (x, modeChecked) => x);
			var pskHashChecked = weexc.ounbe(pskModeChecked, x => CheckPskHashCompatibility(x.serverKeyShare.PresharedKey, x.cipherSuite), (x, hashChecked) => x);
			// The client's own key share data (gnrok.qxqkn) is needed to check that the server
			// picked a group the client offered.
			var withClientKeyShare = weexc.ynenz(pskHashChecked, x => new { x.version, x.cipherSuite, x.serverKeyShare, clientKeyShare = x.clientHello.FirstOccurrence(gnrok.qxqkn).Value().ecnzz<tionk>() });
			var keyShareChecked = weexc.ounbe(withClientKeyShare, x => CheckServerKeyShare(x.serverKeyShare.KeyShare, x.clientKeyShare), (x, shareChecked) => x);
			// The chosen ticket is recorded before any secrets are derived.
			var pskTicketSelected = weexc.ounbe(keyShareChecked, x => SetSelectedPskTicket(x.serverKeyShare.PresharedKey), (x, ticketSelected) => x);
			var withCipherSuiteInfo = weexc.ounbe(pskTicketSelected, x => GetCipherSuiteInfo(x.cipherSuite), (x, cipherSuiteInfo) => new { x.version, x.cipherSuite, x.serverKeyShare, cipherSuiteInfo });
			// rzqfj must be set here, because ComputeEarlySecret and ComputeHandshakeSecret both
			// read it.
			var cipherSuiteInfoStored = weexc.ounbe(withCipherSuiteInfo, x => SetCipherSuiteInfo(x.cipherSuiteInfo), (x, infoStored) => x);
			var withKeyPairs = weexc.ynenz(cipherSuiteInfoStored, x => new { x.version, x.cipherSuite, x.serverKeyShare, keyPairs = ndfjr<rjwhg>(zutnx.xmrct).Value().zsvki });
			// Uses the ticket's stored secret when a PSK was selected, and otherwise derives a
			// fresh early secret from the key pairs.
			var withEarlySecret = weexc.ounbe(withKeyPairs, x => ComputeEarlySecret(x.serverKeyShare, x.keyPairs), (x, earlySecret) => new { x.version, x.cipherSuite, x.serverKeyShare, earlySecret });
			// The ServerHello is passed to yelwm after the early secret and before the handshake
			// secret, so the handshake secret is computed once the message has been processed.
			var serverHelloProcessed = weexc.ounbe(withEarlySecret, x => yelwm(serverHello), (x, message) => x);
			var handshakeSecretComputed = weexc.ounbe(serverHelloProcessed, x => ComputeHandshakeSecret(x.earlySecret, x.serverKeyShare.KeyShare, x.cipherSuite), (x, handshakeSecret) => new { x.version, x.cipherSuite, x.serverKeyShare });
			// In PSK-only mode there is no server key share, so the group falls back to
			// NamedGroup.None for logging and the cipher record.
			var withGroup = weexc.ynenz(handshakeSecretComputed, x => new { x.version, x.cipherSuite, x.serverKeyShare, group = x.serverKeyShare.KeyShare.mqypa<Rebex.Net.NamedGroup>(keyShare => keyShare.pbspe.wgfta, () => Rebex.Net.NamedGroup.None) });
			var negotiationLogged = weexc.ynenz(withGroup, x => new { x.version, x.cipherSuite, x.group, logged = LogNegotiation(x.serverKeyShare, x.version, x.group, x.cipherSuite) });
			// Once the cipher is stored in the connection info, the result moves the handshake to
			// a new state built by tfcpe.wnibj with zfcqq.btxld.
			return weexc.ounbe(negotiationLogged, x => SetNegotiatedCipher(x.version, x.group, x.cipherSuite), (x, cipherSet) => new lygyn(tfcpe.wnibj(this, zfcqq.btxld, ikfau)));
		}
		/// <summary>
		/// Handles a HelloRetryRequest by checking it, building a second ClientHello for the group
		/// the server asked for, sending it, and returning a result that keeps this state so the
		/// next ServerHello is handled here.
		/// </summary>
		protected virtual enxxq<lygyn> bjtkt(npdwn helloRetryRequest)
		{
			// A second retry request is refused by CheckIsFirstHelloRetry, because bgxui already
			// holds the first one.
			var withVersion = weexc.ounbe(CheckServerHelloVersion(helloRetryRequest), version => CheckIsFirstHelloRetry(), (version, firstRetry) => new { version });
			// The retry request is passed to yelwm before the new ClientHello is built and hashed.
			var retryRequestProcessed = weexc.ounbe(withVersion, x => yelwm(helloRetryRequest), (x, message) => x);
			var withClientHello = weexc.ounbe(retryRequestProcessed, x => weexc.jelqm<jklav>(kcaph.Value()), (x, clientHello) => new { clientHello });
			var withCipherSuite = weexc.ounbe(withClientHello, x => CheckServerHelloParameters(helloRetryRequest, x.clientHello), (x, cipherSuite) => new { x.clientHello, cipherSuite });
			var withRetryKeyShare = weexc.ounbe(withCipherSuite, x => ParseHelloRetryKeyShare(helloRetryRequest), (x, retryKeyShare) => new { x.clientHello, x.cipherSuite, retryKeyShare });
			var withKeyShareExtension = weexc.ynenz(withRetryKeyShare, x => new { x.clientHello, x.cipherSuite, x.retryKeyShare, keyShareExtension = x.clientHello.FirstOccurrence(gnrok.poyoi).Value() });
			var withClientKeyShare = weexc.ynenz(withKeyShareExtension, x => new { x.clientHello, x.cipherSuite, x.retryKeyShare, x.keyShareExtension, clientKeyShare = x.clientHello.FirstOccurrence(gnrok.qxqkn).Value().ecnzz<tionk>() });
			// The requested group must appear among the groups the client listed.
			var retryKeyShareChecked = weexc.ounbe(withClientKeyShare, x => CheckHelloRetryKeyShare(x.retryKeyShare, x.clientKeyShare), (x, groupChecked) => x);
			// The client must not already have sent a key share for that group. Asking to retry
			// with a share the client already supplied is rejected.
			var clientKeySharesChecked = weexc.ounbe(retryKeyShareChecked, x => CheckHelloRetryKeyShareRespectsClientKeyShares(x.retryKeyShare, x.keyShareExtension), (x, entriesChecked) => x);
			var withCookie = weexc.ounbe(clientKeySharesChecked, x => GetCookie(helloRetryRequest), (x, cookie) => new { x.clientHello, x.cipherSuite, x.retryKeyShare, cookie });
			var withExtensions = weexc.ynenz(withCookie, x => new { x.clientHello, x.cipherSuite, extensions = CreateRetryExtensions(x.clientHello, x.cookie, x.retryKeyShare) });
			// The hash chosen by the server's suite drives both the ClientHello hash and which PSK
			// tickets stay offered.
			var withHashAlgorithm = weexc.ynenz(withExtensions, x => new { x.clientHello, x.cipherSuite, x.extensions, hashAlgorithm = hashServiceProvider.ffgxl(x.cipherSuite) });
			var withHashedClientHello = weexc.ounbe(withHashAlgorithm, x => HashClientHello(x.clientHello, x.hashAlgorithm), (x, hashedClientHello) => new { x.cipherSuite, x.extensions, hashedClientHello });
			var withRetryClientHello = weexc.ounbe(withHashedClientHello, x => CreateRetryClientHello(x.hashedClientHello, helloRetryRequest, x.cipherSuite, x.extensions), (x, retryClientHello) => new { retryClientHello });
			// The rebuilt ClientHello is sent with lelwx, and the sent message is then processed
			// by yelwm.
			var withSentMessage = weexc.ounbe(withRetryClientHello, x => lelwx(x.retryClientHello), (x, sentMessage) => new { x.retryClientHello, sentMessage });
			return weexc.ounbe(withSentMessage, x => yelwm(x.sentMessage), (x, processed) => new lygyn(this, (ekxze)x.retryClientHello));
		}
		/// <summary>
		/// Returns success when no PSK was selected. Going by its messages, perxh set and chhnq
		/// clear means the client allowed only PSK-only exchange, so a server key share fails. The
		/// reverse means only PSK with DHE was allowed, so a missing share fails. When both flags
		/// are set, or neither, any combination passes.
		/// </summary>
		private static enxxq<njvcl> CheckServerRespectsClientPskExchangeMode(ServerKeyShareResult keyShareResult, jklav clientHello)
		{
			rhmoy<sivge> presharedKey = keyShareResult.PresharedKey;
			if (presharedKey.NoValue) {
				return njvcl.hxcng;
			}
			rhmoy<qiird> modesExtension = clientHello.FirstOccurrence(gnrok.besde);
			bqfoe modes = modesExtension.Value().ecnzz<bqfoe>();
			rhmoy<dnzun> keyShare = keyShareResult.KeyShare;
			if (modes.perxh() && !modes.chhnq() && keyShare.HasValue) {
				return wahgh.hxvta("ClientWaitForServerHelloState/checkServerRespectsClientPskExchangeMode - ClientHello does not allow PskDHeKe in the PskKeyExchangeModesExtension, but ServerHello contains KeyServerShare extension.");
			}
			if (!modes.perxh() && modes.chhnq() && keyShare.NoValue) {
				return wahgh.hxvta("ClientWaitForServerHelloState/checkServerRespectsClientPskExchangeMode - ClientHello does not allow Psk(only)ke in the PskKeyExchangeModesExtension, but ServerHello does not contain KeyServerShare extension.");
			}
			return njvcl.hxcng;
		}
		private njvcl LogNegotiation(ServerKeyShareResult keyShareResult, wiwjy version, Rebex.Net.NamedGroup group, Rebex.Net.Tls13.StandardCipherSuite cipherSuite)
		{
			oasry.vpsme(uztiw, Rebex.LogLevel.Info, "TLS", "Negotiating {0}, {1}, {2}.", new object[] {
				ryxku.rrqei(version), 
				ryxku.pgnew(new System.Nullable<Rebex.Net.NamedGroup>(group)), 
				ryxku.bghea(cipherSuite)
			});
			if (keyShareResult.PresharedKey.HasValue) {
				rhmoy<dnzun> keyShare = keyShareResult.KeyShare;
				// psk_dhe_ke is logged when the server also sent a key share, and psk_ke when it
				// sent none.
				Rebex.Net.PskKeyExchangeMode mode = (keyShare.HasValue ? Rebex.Net.PskKeyExchangeMode.psk_dhe_ke : Rebex.Net.PskKeyExchangeMode.psk_ke);
				oasry.jvivi(uztiw, Rebex.LogLevel.Info, "TLS", "Trying to resume session using PSK ticket in {0} mode.", ryxku.cjuhd(mode));
				// The ticket's times and extra data are only read and formatted when verbose
				// logging is enabled.
				if (oasry.bzpua(uztiw, Rebex.LogLevel.Verbose)) {
					zqoqt ticket = keyShareResult.PresharedKey.Value().qhmoq;
					oasry.gecus(uztiw, Rebex.LogLevel.Verbose, "TLS", vsbil.qxubk("PSK session ticket (created: {0:yyyy-MM-dd HH:mm:ss}, valid to: {1:yyyy-MM-dd HH:mm:ss}).", (object)(ticket.qjdbp), (object)(ticket.hvmic)), ticket.cpeca.eoqcd);
				}
			}
			return njvcl.hxcng;
		}
		/// <summary>
		/// Returns the negotiated version only when the server random carries no downgrade marker
		/// and a SupportedVersions extension is present with a valid selected version equal to
		/// wiwjy.vdfqy. Any other case fails with the matching message.
		/// </summary>
		private static enxxq<wiwjy> CheckServerHelloVersion(npdwn serverHello)
		{
			if (serverHello.DowngradePossible()) {
				return wahgh.hxvta("ClientWaitForServerHelloState/checkServerHelloVersion - ServerHello message - found old TLS version flag in the Random value.");
			}
			rhmoy<qiird> versionsExtension = serverHello.FirstOccurrence(gnrok.vnoen);
			if (versionsExtension.NoValue) {
				return wahgh.hxvta("ClientWaitForServerHelloState/checkServerHelloVersion - SupportedVersions extension - invalid number of extensions (expected 1).");
			}
			prpsh supportedVersions = versionsExtension.Value().ecnzz<prpsh>();
			if (!supportedVersions.lttuv) {
				return wahgh.hxvta("ClientWaitForServerHelloState/checkServerHelloVersion - SupportedVersions extension - SupportedVersions does not have valid SelectedVersion property.");
			}
			if (supportedVersions.nunva != wiwjy.vdfqy) {
				return wahgh.hxvta("ClientWaitForServerHelloState/checkServerHelloVersion - SupportedVersions extension - expected TLS 1.3 version.");
			}
			return supportedVersions.nunva;
		}
		/// <summary>
		/// The hashing algorithm is created per call and disposed when SetBinderHash returns.
		/// </summary>
		private enxxq<jklav> HashClientHello(jklav clientHello, Rebex.Security.Cryptography.HashingAlgorithmId hashAlgorithmId)
		{
			using (Rebex.Security.Cryptography.HashingAlgorithm hashAlgorithm = hashServiceProvider.xoeij(hashAlgorithmId)) {
				return clientHello.SetBinderHash(hashAlgorithm);
			}
		}
		/// <summary>
		/// Runs the legacy session echo check, then the compression check, then the cipher suite
		/// check. The first failure stops the rest, and on success the server's suite is returned.
		/// </summary>
		private static enxxq<Rebex.Net.Tls13.StandardCipherSuite> CheckServerHelloParameters(npdwn serverHello, jklav clientHello)
		{
			var sessionChecked = weexc.ounbe(CheckLegacySession(serverHello, clientHello), legacySession => CheckCompressionMethod(serverHello), (legacySession, compression) => new { legacySession, compression });
			return weexc.ounbe(sessionChecked, x => CheckCipherSuites(serverHello, clientHello), (x, cipherSuite) => cipherSuite);
		}
		/// <summary>
		/// bgxui is empty until a retry request has been handled, so only the first retry request
		/// passes.
		/// </summary>
		private enxxq<njvcl> CheckIsFirstHelloRetry()
		{
			if (!bgxui.HasValue) {
				return weexc.jelqm<njvcl>(njvcl.hxcng);
			}
			return wahgh.kykcu("ClientWaitForServerHelloState/checkIsFirstHelloRetry - HelloRetryRequest message - received HelloRetryRequestMessage, but one was already processed.");
		}
		/// <summary>
		/// Builds the retry ClientHello's extensions. The optional cookie goes first, then a key
		/// share carrying a newly generated public key for the requested group. After those come
		/// the original ClientHello's extensions, except those of type poyoi, ilytr and sbkss. The
		/// new key pair is also registered with the generator through lxilt, so vebct can find it
		/// when the handshake secret is computed.
		/// </summary>
		private zyngk CreateRetryExtensions(jklav clientHello, rhmoy<wjcot> cookie, grxqn retryKeyShare)
		{
			Rebex.Net.NamedGroup group = retryKeyShare.cmxdc;
			rhmoy<rjwhg> generatorHolder = this.ndfjr<rjwhg>(zutnx.xmrct);
			rjwhg generator = generatorHolder.Value();
			ymzwh keyPair = keyPairGenerator.gtbpd(group);
			generator.lxilt(keyPair);
			zyngk extensions = zyngk.hmyer();
			if (cookie.HasValue) {
				extensions.qeukc(cookie.Value());
			}
			hotze keyShareExtension = new hotze(new shhxp(retryKeyShare.cmxdc, keyPair.lzanu), zutnx.xmrct);
			extensions.qeukc(keyShareExtension);
			foreach (qiird extension in clientHello.zuafg) {
				// The original key share (poyoi) and PSK extension (sbkss) are dropped. The new
				// key share was added above, and CreateRetryClientHello adds a fresh PSK extension
				// for the tickets that still match.
				if (extension.mgmcj != gnrok.poyoi && extension.mgmcj != gnrok.ilytr && extension.mgmcj != gnrok.sbkss) {
					extensions.qeukc(extension);
				}
			}
			return extensions;
		}
		/// <summary>
		/// A missing cookie is not an error and yields an empty value, so the retry ClientHello is
		/// simply sent without one.
		/// </summary>
		private static enxxq<rhmoy<wjcot>> GetCookie(npdwn helloRetryRequest)
		{
			rhmoy<qiird> cookieExtension = helloRetryRequest.FirstOccurrence(gnrok.gbeum);
			return (cookieExtension.HasValue ? bwznh.auxjd<wjcot>(cookieExtension.Value().ecnzz<wjcot>()) : bwznh.txibv<wjcot>());
		}
		/// <summary>
		/// Scans the client's key share entries and fails on the first entry whose group equals the
		/// retry request's selected group. With shares for groups A and B, a retry asking for B
		/// fails and one asking for C passes.
		/// </summary>
		private static enxxq<njvcl> CheckHelloRetryKeyShareRespectsClientKeyShares(grxqn retryKeyShare, qiird keyShareExtension)
		{
			hotze clientKeyShare = keyShareExtension.ecnzz<hotze>();
			Rebex.Net.NamedGroup group = retryKeyShare.cmxdc;
			using (ajaat<shhxp>.pqdbx enumerator = clientKeyShare.uoyxw.bdawn()) {
				while (enumerator.MoveNext()) {
					shhxp entry = enumerator.Current;
					if (System.Collections.Generic.EqualityComparer<Rebex.Net.NamedGroup>.Default.Equals(entry.wgfta, group)) {
						return wahgh.hxvta("ClientWaitForServerHelloState/checkHelloRetryKeyShareRespectsClientKeyShares - KeyShare extension - unexpected KeyShareEntry. KeyShareClientHello extension does not allow server entry.");
					}
				}
			}
			return njvcl.hxcng;
		}
		/// <summary>
		/// The retry request must carry a key share extension, because it names the group the
		/// client has to switch to.
		/// </summary>
		private static enxxq<grxqn> ParseHelloRetryKeyShare(npdwn helloRetryRequest)
		{
			rhmoy<qiird> keyShareExtension = helloRetryRequest.FirstOccurrence(gnrok.poyoi);
			if (keyShareExtension.NoValue) {
				return wahgh.hxvta("ClientWaitForServerHelloState/parseHelloRetryKeyShare - KeyShare extension - invalid number of extensions (expected 1).");
			}
			return keyShareExtension.Value().ecnzz<grxqn>();
		}
		/// <summary>
		/// Fails unless the client's uduub list holds a group equal to the retry request's selected
		/// group.
		/// </summary>
		private static enxxq<njvcl> CheckHelloRetryKeyShare(grxqn retryKeyShare, tionk clientKeyShare)
		{
			if (!(clientKeyShare.uduub.uxamo(group => System.Collections.Generic.EqualityComparer<Rebex.Net.NamedGroup>.Default.Equals(group, retryKeyShare.cmxdc)))) {
				return wahgh.hxvta("ClientWaitForServerHelloState/checkHelloRetryKeyShare - KeyShare extension - unexpected KeyShareEntry. KeyShareClientHello extension does not allow server entry.");
			}
			return njvcl.hxcng;
		}
		private enxxq<prtjh> GetCipherSuiteInfo(Rebex.Net.Tls13.StandardCipherSuite cipherSuite)
		{
			return weexc.jelqm<prtjh>(hashServiceProvider.obmgb(cipherSuite));
		}
		private enxxq<njvcl> SetCipherSuiteInfo(prtjh cipherSuiteInfo)
		{
			rzqfj = bwznh.auxjd<prtjh>(cipherSuiteInfo);
			return njvcl.hxcng;
		}
		/// <summary>
		/// Covers three cases. If the server sent a share, its group must be one the client listed,
		/// and after a retry request it must also equal the group that request named. If there is
		/// no share but a retry request happened, it fails, since the retry demanded a share. With
		/// neither, it passes, which is PSK-only mode.
		/// </summary>
		private enxxq<njvcl> CheckServerKeyShare(rhmoy<dnzun> serverKeyShare, tionk clientKeyShare)
		{
			if (serverKeyShare.HasValue) {
				dnzun keyShare = serverKeyShare.Value();
				Rebex.Net.NamedGroup selectedGroup = keyShare.pbspe.wgfta;
				if (!(clientKeyShare.uduub.uxamo(group => System.Collections.Generic.EqualityComparer<Rebex.Net.NamedGroup>.Default.Equals(group, selectedGroup)))) {
					return wahgh.hxvta("ClientWaitForServerHelloState/checkServerKeyShare - KeyShare extension - unexpected KeyShareEntry. KeyShareClientHello extension does not allow server entry.");
				}
				if (bgxui.NoValue) {
					return njvcl.hxcng;
				}
				// The stored retry request is parsed again here to read the group it named.
				return weexc.qnmhg<grxqn, njvcl>(ParseHelloRetryKeyShare(bgxui.Value()), retryKeyShare => {
					if (selectedGroup != retryKeyShare.cmxdc) {
						return wahgh.hxvta("ClientWaitForServerHelloState/checkServerKeyShare - KeyShare extension - KeyShareHelloRetryRequest.SelectedGroup != KeyShareServerHello.ServerShare.Group.");
					}
					return njvcl.hxcng;
				});
			}
			if (bgxui.HasValue) {
				return wahgh.hxvta("ClientWaitForServerHelloState/checkServerKeyShare - KeyShare extension - KeyShareHelloRetryRequest.SelectedGroup != KeyShareServerHello.ServerShare.Group.");
			}
			return njvcl.hxcng;
		}
		/// <summary>
		/// Combines the early secret with the DHE shared input, using the private and public key
		/// from the client's key pair for the server's group plus the server's public key. In
		/// PSK-only mode both the group and the input stay empty. The result is stored in kzpir and
		/// also returned.
		/// </summary>
		private enxxq<vnjnr> ComputeHandshakeSecret(vnjnr earlySecret, rhmoy<dnzun> serverKeyShare, Rebex.Net.Tls13.StandardCipherSuite cipherSuite)
		{
			rhmoy<rjwhg> generatorHolder = this.ndfjr<rjwhg>(zutnx.xmrct);
			rjwhg generator = generatorHolder.Value();
			try {
				System.Nullable<Rebex.Net.NamedGroup> group = default(System.Nullable<Rebex.Net.NamedGroup>);
				rhmoy<jkfqw> sharedKeyInput = rhmoy<jkfqw>.tlfzp;
				if (serverKeyShare.HasValue) {
					dnzun keyShare = serverKeyShare.Value();
					group = new System.Nullable<Rebex.Net.NamedGroup>(keyShare.pbspe.wgfta);
					// This finds the key pair the client generated earlier for this group, either
					// in its first ClientHello or in CreateRetryExtensions.
					ymzwh keyPair = generator.vebct(group.Value);
					sharedKeyInput = new jkfqw(keyPair.cifqu, keyPair.ifith, keyShare.pbspe.frkig);
				}
				ueaut scheduleService = keyScheduleService;
				vnjnr secret = earlySecret;
				rhmoy<prtjh> cipherSuiteInfo = rzqfj;
				vnjnr handshakeSecret = scheduleService.sflal(secret, cipherSuiteInfo.Value(), sharedKeyInput, group, cipherSuite);
				kzpir = handshakeSecret;
				return handshakeSecret;
			} finally {
				// fattg runs on the generator whether the derivation succeeds or throws.
				generator.fattg();
			}
		}
		/// <summary>
		/// A selected PSK ticket supplies its own early secret (vrkqd). Otherwise the secret is
		/// derived by keyScheduleService.qpxdm from bivqk, a key built by hzbcf.ttkjq with length
		/// iqnru from the stored cipher suite info, and the key pairs. Either way the value is kept
		/// in kzpir.
		/// </summary>
		private enxxq<vnjnr> ComputeEarlySecret(ServerKeyShareResult keyShareResult, efvwe keyPairs)
		{
			rhmoy<prtjh> cipherSuiteInfoHolder = rzqfj;
			prtjh cipherSuiteInfo = cipherSuiteInfoHolder.Value();
			rhmoy<sivge> presharedKey = keyShareResult.PresharedKey;
			vnjnr earlySecret;
			if (presharedKey.HasValue) {
				presharedKey = keyShareResult.PresharedKey;
				earlySecret = presharedKey.Value().vrkqd;
			} else {
				dxlvx zeroKey = new dxlvx(hzbcf.ttkjq(cipherSuiteInfo.iqnru));
				earlySecret = keyScheduleService.qpxdm(bivqk, zeroKey, cipherSuiteInfo, keyPairs.uohal());
			}
			kzpir = earlySecret;
			return kzpir.Value();
		}
		/// <summary>
		/// Pairs the server's key share with the PSK ticket it selected. When no PSK was chosen a
		/// key share is required. When a PSK was chosen the key share is optional, but it is still
		/// checked if present. The result therefore never has both parts empty.
		/// </summary>
		private enxxq<ServerKeyShareResult> ParseServerKeyShare(npdwn serverHello, jklav clientHello)
		{
			rhmoy<qiird> keyShareExtension = serverHello.FirstOccurrence(gnrok.poyoi);
			rhmoy<qiird> presharedKeyExtension = serverHello.FirstOccurrence(gnrok.sbkss);
			bool hasPresharedKey = presharedKeyExtension.HasValue;
			// A PresharedKey extension is rejected here when the ClientHello did not offer one
			// (the LastExtIsPSKAndPurePSKMode flag is false); the server may only select a PSK the client proposed.
			if (!clientHello.LastExtIsPSKAndPurePSKMode & hasPresharedKey) {
				return wahgh.dduhd("ClientWaitForServerHelloState/parseServerKeyShare - PresharedKey extension is not allowed in ServerHello message.");
			}
			rhmoy<sivge> selectedPresharedKey = rhmoy<sivge>.tlfzp;
			ushort selectedIdentity;
			if (hasPresharedKey) {
				selectedIdentity = presharedKeyExtension.Value().ecnzz<yzajj>().ydbmj;
				// SelectedIdentity is a zero-based index into the offered tickets in ugleg. With
				// two tickets offered, indexes 0 and 1 pass and 2 fails.
				if (selectedIdentity >= ugleg.fwizo) {
					return wahgh.hxvta("ClientWaitForServerHelloState/parseServerKeyShare - PresharedKeyExtension.SelectedIdentity out of range.");
				}
				sivge ticketEntry = ugleg[selectedIdentity];
				ticketEntry.qhmoq.dtcui();
				selectedPresharedKey = ticketEntry;
			}
			rhmoy<dnzun> selectedKeyShare = rhmoy<dnzun>.tlfzp;
			if (!hasPresharedKey || keyShareExtension.HasValue) {
				if (keyShareExtension.NoValue) {
					return wahgh.hxvta("ClientWaitForServerHelloState/parseServerKeyShare - KeyShare extension - invalid number of extensions (expected 1).");
				}
				dnzun keyShare = keyShareExtension.Value().ecnzz<dnzun>();
				// The server's public key must be valid for its group before it is used in any key
				// derivation.
				if (!keyPairGenerator.jylxk(keyShare.pbspe.wgfta, keyShare.pbspe.frkig)) {
					return wahgh.hxvta("ClientWaitForServerHelloState/parseServerKeyShare - KeyShare extension - invalid server key share (public key).");
				}
				selectedKeyShare = keyShare;
			}
			return new ServerKeyShareResult{KeyShare = selectedKeyShare, PresharedKey = selectedPresharedKey};
		}
		/// <summary>
		/// TLS 1.3 permits only the legacy compression value 0.
		/// </summary>
		private static enxxq<njvcl> CheckCompressionMethod(npdwn serverHello)
		{
			if (serverHello.sbhfs != 0) {
				return wahgh.hxvta("ClientWaitForServerHelloState/checkCompressionMethod - ServerHello message - unexpected LegacyCompressionMethod value.");
			}
			return njvcl.hxcng;
		}
		/// <summary>
		/// The server's suite must be one the ClientHello offered (vqkxd), and only then is it cast
		/// to the suite type.
		/// </summary>
		private static enxxq<Rebex.Net.Tls13.StandardCipherSuite> CheckCipherSuites(npdwn serverHello, jklav clientHello)
		{
			if (!clientHello.vqkxd.tsqwi(serverHello.ccnrd)) {
				return wahgh.hxvta("ClientWaitForServerHelloState/checkCipherSuitesServerHello message - unexpected CipherSuite value. ClientHello does not allow cipher suite.");
			}
			return (Rebex.Net.Tls13.StandardCipherSuite)serverHello.ccnrd;
		}
		private static enxxq<njvcl> CheckAlpnExtensionNotPresent(npdwn serverHello)
		{
			if (serverHello.ValidOccurrence(gnrok.ppsye)) {
				return wahgh.hxvta("ClientWaitForServerHelloState/checkAlpnExtensionNotPresent - AppLayerProtocolNegotiation extension is not allowed in ServerHello message.");
			}
			return njvcl.hxcng;
		}
		/// <summary>
		/// The echoed session id must match the client's legacy session id in both length and every
		/// byte. Comparing the lengths first keeps the byte comparison within bounds.
		/// </summary>
		private static enxxq<njvcl> CheckLegacySession(npdwn serverHello, jklav clientHello)
		{
			if ((serverHello.SessionIDEcho.Length != clientHello.nityq.Length) || !(aqjgp.xcdlo(serverHello.SessionIDEcho.ladlc(), 0, clientHello.nityq.ladlc(), 0, clientHello.nityq.Length))) {
				return wahgh.hxvta("ClientWaitForServerHelloState/checkLegacySession - ServerHello message - unexpected LegacySessionIdEcho value. ClientHello has different LegacySessionId value.");
			}
			return njvcl.hxcng;
		}
		/// <summary>
		/// With no PSK selected there is nothing to compare. Otherwise the ticket's hash algorithm
		/// must equal the hash of the cipher suite the server chose.
		/// </summary>
		private enxxq<njvcl> CheckPskHashCompatibility(rhmoy<sivge> presharedKey, Rebex.Net.Tls13.StandardCipherSuite cipherSuite)
		{
			if (presharedKey.NoValue) {
				return njvcl.hxcng;
			}
			sivge ticketEntry = presharedKey.Value();
			Rebex.Security.Cryptography.HashingAlgorithmId hashAlgorithm = hashServiceProvider.ffgxl(cipherSuite);
			if (ticketEntry.daisz == hashAlgorithm) {
				return weexc.jelqm<njvcl>(njvcl.hxcng);
			}
			return wahgh.hxvta("ClientWaitForServerHelloState/checkPskHashCompatibilityResult - Server hash algorithm in cipher suite does not match PSK ticket hash algorithm.");
		}
		/// <summary>
		/// Builds the second ClientHello that offers only the cipher suite the server chose. ugleg
		/// is cleared and refilled with just the tickets whose hash matches that suite. With
		/// tickets hashed A, A and B and a suite hashing A, two remain and are offered in a new PSK
		/// extension. When none remain, a ClientHello without PSK is returned.
		/// </summary>
		private enxxq<jklav> CreateRetryClientHello(jklav clientHello, npdwn helloRetryRequest, Rebex.Net.Tls13.StandardCipherSuite cipherSuite, zyngk extensions)
		{
			Rebex.Security.Cryptography.HashingAlgorithmId hashAlgorithm = hashServiceProvider.ffgxl(cipherSuite);
			sivge[] compatibleTickets = System.Linq.Enumerable.ToArray<sivge>(System.Linq.Enumerable.Where<sivge>((System.Collections.Generic.IEnumerable<sivge>)ugleg, ticketEntry => ticketEntry.daisz == hashAlgorithm));
			ugleg.dlppe();
			if (!(System.Linq.Enumerable.Any<sivge>(compatibleTickets))) {
				return new jklav(clientHello.mzcge, clientHello.bdqis, clientHello.nityq, new ushort[] {
					(ushort)cipherSuite	
				}, clientHello.CompressionMethods, extensions);
			}
			ugleg.wgvzq(compatibleTickets);
			yzajj presharedKeyExtension = bkgrd.ulcxh(System.Linq.Enumerable.ToArray<zqoqt>(System.Linq.Enumerable.Select<sivge, zqoqt>(compatibleTickets, ticketEntry => ticketEntry.qhmoq)));
			extensions.Add(presharedKeyExtension.mgmcj, presharedKeyExtension);
			jklav retryClientHello = new jklav(clientHello.mzcge, clientHello.bdqis, clientHello.nityq, new ushort[] {
				(ushort)cipherSuite	
			}, clientHello.CompressionMethods, extensions, presharedKeyExtension);
			// The encoded ClientHello is stored as TruncatedContent so the binders can be computed
			// over it.
			twqcv<byte> encoded = kiexd.rkwzg(retryClientHello);
			retryClientHello.TruncatedContent = encoded;
			// The binder transcript is the original ClientHello's bytes followed by the retry
			// request's bytes, so the binders cover the whole exchange so far.
			twqcv<byte> transcript = hhgja.zeujn<byte>(clientHello.llgxb, helloRetryRequest.llgxb);
			return bkgrd.szsbu(retryClientHello, compatibleTickets, presharedKeyExtension.cnjnf.ozjis, transcript, binderEntryService);
		}
		private enxxq<njvcl> SetSelectedPskTicket(rhmoy<sivge> presharedKey)
		{
			// eptlo receives the selected ticket's qhmoq, or stays empty when no PSK was chosen.
			eptlo = dkjoo.edrlu<sivge, zqoqt>(presharedKey, ticketEntry => ticketEntry.qhmoq);
			return njvcl.hxcng;
		}
		/// <summary>
		/// Publishes the negotiated version, group and suite, combined by ryxku.utrxn, to the
		/// shared connection info.
		/// </summary>
		private enxxq<njvcl> SetNegotiatedCipher(wiwjy version, Rebex.Net.NamedGroup group, Rebex.Net.Tls13.StandardCipherSuite cipherSuite)
		{
			Rebex.Net.TlsCipher cipher = ryxku.utrxn(version, group, cipherSuite);
			tlsConnectionInfo.ynnit = cipher;
			return njvcl.hxcng;
		}
		/// <summary>
		/// Carries ParseServerKeyShare's outcome. A KeyShare alone means full DHE, a PresharedKey
		/// alone means PSK-only, and both together mean PSK with DHE.
		/// </summary>
		private class ServerKeyShareResult
		{
			private rhmoy<dnzun> keyShare;
			private rhmoy<sivge> presharedKey;
			public rhmoy<dnzun> KeyShare
			{
				get
				{
					return keyShare;
				}
				set
				{
					keyShare = value;
				}
			}
			public rhmoy<sivge> PresharedKey
			{
				get
				{
					return presharedKey;
				}
				set
				{
					presharedKey = value;
				}
			}
		}
	}
}
