/*
 * The server flight of a TLS 1.3 handshake, used by the ClientHello state once the parameters are
 * chosen: ServerHello with the server key share (none in psk_ke mode) and the selected identity
 * of an accepted pre-shared key, the early and handshake secrets,
 * EncryptedExtensions, an optional CertificateRequest, the application secrets and the connection
 * info. Certificate, CertificateVerify and Finished are built through gbidb. The state stores the
 * secrets the steps return in its own key schedule.
 */
using System;
using System.Collections.Generic;
using Rebex.Net;
using Rebex.Net.Tls13;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;

namespace galnovex
{
	internal class TlsServerNegotiationRunner
	{
		private const int ServerRandomLength = 32;

		private readonly tjbis randomBytesGenerator;
		private readonly rxrwc keyExchangeParametersService;
		private readonly ueaut keyScheduleService;
		private readonly hqhmq certificateService;
		private readonly ddovx serverVerifyFinishedDataService;
		private readonly fbflw tlsConnectionInfo;

		public TlsServerNegotiationRunner(
			tjbis randomBytesGenerator,
			rxrwc privatePublicKeyPairGenerator,
			ueaut keyScheduleService,
			hqhmq certificateService,
			ddovx serverVerifyFinishedDataService,
			fbflw tlsConnectionInfo)
		{
			// All dependencies are checked before any field is set.
			if (randomBytesGenerator == null) { throw new ArgumentNullException("randomBytesGenerator"); }
			if (privatePublicKeyPairGenerator == null) { throw new ArgumentNullException("privatePublicKeyPairGenerator"); }
			if (keyScheduleService == null) { throw new ArgumentNullException("keyScheduleService"); }
			if (certificateService == null) { throw new ArgumentNullException("certificateService"); }
			if (serverVerifyFinishedDataService == null) { throw new ArgumentNullException("serverVerifyFinishedDataService"); }
			if (tlsConnectionInfo == null) { throw new ArgumentNullException("tlsConnectionInfo"); }
			this.randomBytesGenerator = randomBytesGenerator;
			this.keyExchangeParametersService = privatePublicKeyPairGenerator;
			this.keyScheduleService = keyScheduleService;
			this.certificateService = certificateService;
			this.serverVerifyFinishedDataService = serverVerifyFinishedDataService;
			this.tlsConnectionInfo = tlsConnectionInfo;
		}

		public hqhmq CertificateService
		{
			get { return certificateService; }
		}

		/// <summary>
		/// Server Finished verify data, computed from the server handshake traffic secret.
		/// </summary>
		public twqcv<byte> ComputeVerifyData(qebve baseKey, adims transcriptHash, HashingAlgorithmId hashAlgorithm)
		{
			return serverVerifyFinishedDataService.qdrke(baseKey, transcriptHash, hashAlgorithm);
		}

		/// <summary>
		/// Computes the early secret from the resumption PSK of the accepted ticket, or from zeros
		/// as long as the hash output when no pre-shared key was accepted.
		/// </summary>
		public vnjnr ComputeEarlySecret(ectur role, prtjh hash, efvwe settings, rhmoy<ybese> psk)
		{
			dxlvx key = psk.HasValue ? (dxlvx)psk.Value().dzlsh.cpeca : new dxlvx(hzbcf.ttkjq(hash.iqnru));
			return keyScheduleService.qpxdm(role, key, hash, settings.uohal());
		}

		/// <summary>
		/// Sends the ServerHello message with the supported versions and key share extensions,
		/// and the pre_shared_key extension naming the client's identity when a ticket was
		/// accepted, and records it in the transcript; the generated key pair is returned for the
		/// handshake secret. Without a group (a ticket accepted in psk_ke mode) no key share is
		/// generated or sent.
		/// </summary>
		public enxxq<rhmoy<ymzwh>> SendServerHello(wvnxt state, jklav clientHello, StandardCipherSuite cipherSuite, NamedGroup? group, rhmoy<ybese> psk, List<qcgpq> messages)
		{
			twqcv<byte> serverRandom = randomBytesGenerator.aurlj(ServerRandomLength);

			zyngk extensions = new zyngk();
			prpsh supportedVersions = new prpsh(new ajaat<wiwjy>(wiwjy.vdfqy), zutnx.xqjsn);
			extensions.Add(supportedVersions.mgmcj, supportedVersions);

			ymzwh keyShare = null;
			if (group.HasValue)
			{
				keyShare = keyExchangeParametersService.gtbpd(group.Value);
				dnzun keyShareExtension = new dnzun(new shhxp(group.Value, keyShare.lzanu), zutnx.xqjsn);
				extensions.Add(keyShareExtension.mgmcj, keyShareExtension);
			}

			if (psk.HasValue)
			{
				// The extension data is the two-byte length (2) and the selected identity index.
				int index = psk.Value().qcych;
				yzajj selectedIdentity = new yzajj((twqcv<byte>)new byte[] { 0, 2, (byte)(index >> 8), (byte)index }, zutnx.xqjsn);
				extensions.Add(selectedIdentity.mgmcj, selectedIdentity);
			}

			// The legacy version field carries TLS 1.2; TLS 1.3 itself is announced only through
			// the supported_versions extension. The client's session id is echoed back, and the
			// compression method is 0.
			npdwn serverHello = new npdwn(wiwjy.sdien, serverRandom, clientHello.nityq, (ushort)cipherSuite, 0, extensions);

			// ServerHello is queued with no secret, so it goes out unprotected.
			enxxq<ekxze> sent = state.lelwx(serverHello);
			if (sent.upylm)
			{
				keyShare?.Dispose();
				return sent.spvvk;
			}

			messages.Add(new qcgpq(serverHello, rhmoy<vnjnr>.tlfzp, false, false));
			enxxq<ekxze> appended = state.yelwm(serverHello);
			if (appended.upylm)
			{
				keyShare?.Dispose();
				return appended.spvvk;
			}

			return keyShare == null ? rhmoy<ymzwh>.tlfzp : new rhmoy<ymzwh>(keyShare);
		}

		/// <summary>
		/// Computes the handshake secrets from the early secret and the key agreement; the server
		/// key pair is released afterwards. Without a server key pair (psk_ke) the key schedule
		/// takes a zero input in place of the shared secret (RFC 8446, 7.1).
		/// </summary>
		public vnjnr ComputeHandshakeSecret(vnjnr earlySecret, prtjh hash, rhmoy<ymzwh> serverKeyShare, rhmoy<shhxp> clientKeyShare, NamedGroup? group, StandardCipherSuite cipherSuite)
		{
			if (serverKeyShare.NoValue)
				return keyScheduleService.pwynp(earlySecret, hash, rhmoy<jkfqw>.tlfzp, null, cipherSuite);

			ymzwh keyPair = serverKeyShare.Value();
			try
			{
				rhmoy<jkfqw> keyAgreement = new jkfqw(keyPair.cifqu, keyPair.ifith, clientKeyShare.Value().frkig);
				return keyScheduleService.pwynp(earlySecret, hash, keyAgreement, group, cipherSuite);
			}
			finally
			{
				keyPair.Dispose();
			}
		}

		/// <summary>
		/// Sends the EncryptedExtensions message. server_name is acknowledged, with empty data,
		/// only when the client sent a name; the chosen application protocol, if any, is sent
		/// as the ALPN selection.
		/// </summary>
		public enxxq<List<qcgpq>> SendEncryptedExtensions(wvnxt state, string serverName, string applicationProtocol, List<qcgpq> messages, vnjnr handshakeSecret)
		{
			zyngk extensions = new zyngk();
			if (!string.IsNullOrEmpty(serverName))
			{
				swtir serverNameExtension = new swtir(twqcv<cqquw>.nmkwy, zutnx.voxnn);
				extensions.Add(serverNameExtension.mgmcj, serverNameExtension);
			}
			if (applicationProtocol != null)
			{
				uixvz protocolExtension = new uixvz(zeayk.FromItem(applicationProtocol), zutnx.voxnn);
				extensions.Add(protocolExtension.mgmcj, protocolExtension);
			}

			nimti encryptedExtensions = new nimti(extensions);
			return Send(state, encryptedExtensions, messages, handshakeSecret);
		}

		/// <summary>
		/// Sends the CertificateRequest message with an empty context, as for a request made during
		/// the handshake, and the server's signature algorithms.
		/// </summary>
		public enxxq<List<qcgpq>> SendCertificateRequest(wvnxt state, List<qcgpq> messages, vnjnr handshakeSecret)
		{
			zyngk extensions = new zyngk();
			najbd signatureAlgorithms = new najbd(gnrok.tbrvj, state.ldqyv.jbslm, zutnx.mpvzw);
			extensions.Add(signatureAlgorithms.mgmcj, signatureAlgorithms);

			xnlnt certificateRequest = new xnlnt(twqcv<byte>.nmkwy, extensions);
			return Send(state, certificateRequest, messages, handshakeSecret);
		}

		/// <summary>
		/// Stores the server's own certificate chain in the connection info as the server's chain
		/// (xiwba), next to the client's chain already there, and returns a clone for the state.
		/// </summary>
		public CertificateChain StoreCertificateChain(CertificateChain chain)
		{
			CertificateChain localCertificateChain = chain.isjyy();
			tlsConnectionInfo.hkphi = new rdywt(
				dkjoo.fvhyb<CertificateChain>(dkjoo.edrlu<rdywt, rhmoy<CertificateChain>>(tlsConnectionInfo.hkphi, info => info.odbwn)),
				localCertificateChain.isjyy());
			return localCertificateChain;
		}

		/// <summary>
		/// Computes the master secret and the application traffic secrets; the transcript must end
		/// at the server Finished. cnlku is the step the client (fvmvh) takes at the same point;
		/// tvigl is the later one (resumption master secret, ectdy).
		/// </summary>
		public vnjnr ComputeApplicationSecret(vnjnr handshakeSecret, prtjh hash)
		{
			return keyScheduleService.cnlku(handshakeSecret, hash);
		}

		/// <summary>
		/// Writes under the application secrets while reading under the handshake secrets.
		/// </summary>
		public vnjnr CombineSecrets(vnjnr handshakeSecret, vnjnr applicationSecret)
		{
			return keyScheduleService.ihqxq(handshakeSecret, applicationSecret);
		}

		/// <summary>
		/// Publishes the negotiated server name and cipher in the connection info.
		/// </summary>
		public void UpdateConnectionInfo(string serverName, NamedGroup group, StandardCipherSuite cipherSuite)
		{
			tlsConnectionInfo.wrhjd = serverName;
			tlsConnectionInfo.ynnit = ryxku.utrxn(wiwjy.vdfqy, group, cipherSuite);
		}

		private static enxxq<List<qcgpq>> Send(wvnxt state, ekxze message, List<qcgpq> messages, vnjnr handshakeSecret)
		{
			enxxq<ekxze> sent = state.lelwx(message);
			if (sent.upylm)
			{
				return sent.spvvk;
			}

			messages.Add(new qcgpq(message, handshakeSecret, false, false));
			enxxq<ekxze> appended = state.yelwm(message);
			if (appended.upylm)
			{
				return appended.spvvk;
			}

			return messages;
		}
	}
}
