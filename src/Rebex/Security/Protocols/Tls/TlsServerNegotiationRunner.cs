using Rebex.Net;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rebex.Security.Protocols.Tls
{
	/// <summary>
	/// Represents a TLS 1.3 protocol negotiation with server role.
	/// Processes the received ClientHello and produces the server's handshake flight.
	/// </summary>
	class TlsServerNegotiationRunner : TlsNegotiationRunner
	{
		private const string serverPresharedKeyBinderValueMismatchExceptionMessage = @"CLient/Server Preshared Key binder value mismatch.";

		private readonly RandomBytesGenerator randomBytesGenerator;
		private readonly TlsTlsKeyExchangeParameterService keyExchangeParametersService;
		private readonly TlsKeyScheduleService keyScheduleService;
		private readonly TlsHashServiceProvider hashServiceProvider;
		private readonly TlsCertificateService certificateService;
		private readonly TlsVerifyFinishedDataService serverVerifyFinishedDataService;
		private readonly TlsClientBinderEntryService binderEntryService;
		private readonly TlsConnectionInfo tlsConnectionInfo;

		/// <summary>
		/// Creates a server-side negotiation runner.
		/// </summary>
		/// <param name="parent">Parent FSM handling the TLS negotiation.</param>
		/// <param name="outerMachine">Outer Finite-state machine.</param>
		/// <param name="previousRunner">Runner that preceded this one.</param>
		/// <param name="randomBytesGenerator">Generator of the server random.</param>
		/// <param name="privatePublicKeyPairGenerator">Generator of the server key share.</param>
		/// <exception cref="T:System.ArgumentNullException"><paramref name="randomBytesGenerator"/> is <see langword="null"/>.</exception>
		/// <exception cref="T:System.ArgumentNullException"><paramref name="privatePublicKeyPairGenerator"/> is <see langword="null"/>.</exception>
		/// <exception cref="T:System.ArgumentNullException"><paramref name="keyScheduleService"/> is <see langword="null"/>.</exception>
		/// <exception cref="T:System.ArgumentNullException"><paramref name="hashServiceProvider"/> is <see langword="null"/>.</exception>
		/// <exception cref="T:System.ArgumentNullException"><paramref name="certificateService"/> is <see langword="null"/>.</exception>
		/// <exception cref="T:System.ArgumentNullException"><paramref name="serverVerifyFinishedDataService"/> is <see langword="null"/>.</exception>
		/// <exception cref="T:System.ArgumentNullException"><paramref name="binderEntryService"/> is <see langword="null"/>.</exception>
		/// <exception cref="T:System.ArgumentNullException"><paramref name="tlsConnectionInfo"/> is <see langword="null"/>.</exception>
		public TlsServerNegotiationRunner(
			TlsFsmParent parent,
			TlsFiniteStateMachine outerMachine,
			TlsNegotiationRunner previousRunner,
			RandomBytesGenerator randomBytesGenerator,
			TlsTlsKeyExchangeParameterService privatePublicKeyPairGenerator,
			TlsKeyScheduleService keyScheduleService,
			TlsHashServiceProvider hashServiceProvider,
			TlsCertificateService certificateService,
			TlsVerifyFinishedDataService serverVerifyFinishedDataService,
			TlsClientBinderEntryService binderEntryService,
			TlsConnectionInfo tlsConnectionInfo
		) : base(parent, outerMachine, previousRunner, TlsNegotiationStage.Handshake)
		{
			// All dependencies are checked before any field is set, so a failed construction
			// leaves no object that is only partly set up.
			if (randomBytesGenerator == null) { throw new ArgumentNullException(nameof(randomBytesGenerator)); }
			if (privatePublicKeyPairGenerator == null) { throw new ArgumentNullException(nameof(privatePublicKeyPairGenerator)); }
			if (keyScheduleService == null) { throw new ArgumentNullException(nameof(keyScheduleService)); }
			if (hashServiceProvider == null) { throw new ArgumentNullException(nameof(hashServiceProvider)); }
			if (certificateService == null) { throw new ArgumentNullException(nameof(certificateService)); }
			if (serverVerifyFinishedDataService == null) { throw new ArgumentNullException(nameof(serverVerifyFinishedDataService)); }
			if (binderEntryService == null) { throw new ArgumentNullException(nameof(binderEntryService)); }
			if (tlsConnectionInfo == null) { throw new ArgumentNullException(nameof(tlsConnectionInfo)); }
			this.randomBytesGenerator = randomBytesGenerator;
			this.keyExchangeParametersService = privatePublicKeyPairGenerator;
			this.keyScheduleService = keyScheduleService;
			this.hashServiceProvider = hashServiceProvider;
			this.certificateService = certificateService;
			this.serverVerifyFinishedDataService = serverVerifyFinishedDataService;
			this.binderEntryService = binderEntryService;
			this.tlsConnectionInfo = tlsConnectionInfo;
		}

		protected override Result<TlsNegotiationStep> Transitions(TlsClientHelloState state)
		{
			// The order of these steps fixes both the order of the handshake messages and the
			// transcript each hash covers: the ClientHello is appended first, and each Send step
			// appends its own message. The first failing step stops the chain, so nothing after it
			// is sent or recorded.
			return
				from appendedClientHello in AppendToTranscript(state)
				let messages = new List<TlsOutgoingMessage>()
				from hash in SelectHashingAlgorithm(state.HashingAlgorithmId)
				from earlySecret in ComputeEarlySecret(state, hash)
				from binderValidated in ValidatePreSharedKeyBinder(state, earlySecret)
				from serverHelloSent in SendServerHello(state, messages)
				from handshakeSecret in ComputeHandshakeSecret(state, earlySecret)
				from encryptedExtensionsSent in SendEncryptedExtensions(state, messages, handshakeSecret)
				from certificateRequestSent in SendCertificateRequest(state, messages, handshakeSecret)
				from certificateChain in SendCertificate(state, messages, handshakeSecret, hash)
				from finishedSent in TlsHandshakeAuthentication.SendFinished(
					messages,
					false,
					serverVerifyFinishedDataService.ComputeVerifyData,
					handshakeSecret,
					false,
					hash,
					this)
				from certificateChainStored in StoreCertificateChain(certificateChain)
				from masterSecret in ComputeMasterSecret()
				from applicationSecret in ComputeApplicationSecret(handshakeSecret, masterSecret)
				from connectionInfoUpdated in UpdateConnectionInfo(state)
				let nextRunner = runnerFactory.Create(this, TlsNegotiationStage.Established, settings)
				select new TlsNegotiationStep(nextRunner, messages.ToArray());
		}

		/// <summary>Stores the certificate chain used for the connection.</summary>
		private Result<Unit> StoreCertificateChain(Option<CertificateChain> certificateChain)
		{
			// No chain means the certificate was skipped, and the connection info is then left as
			// it is.
			if (certificateChain.IsNone)
			{
				return Unit.Value;
			}

			CertificateChain chain = certificateChain.Value();
			// Clones are stored rather than the chain that was passed in. The connection info
			// receives a further clone of each entry.
			localCertificateChain = chain.isjyy();
			tlsConnectionInfo.Certificates = new TlsCertificateInfo(
				OptionExtensions.Flatten(tlsConnectionInfo.Certificates.Select(certificates => certificates.RemoteChain)),
				localCertificateChain.Select(c => c.isjyy()));
			return Unit.Value;
		}

		/// <summary>Publishes the negotiated parameters in the connection info.</summary>
		private Result<Unit> UpdateConnectionInfo(TlsClientHelloState state)
		{
			tlsConnectionInfo.ServerName = state.ServerName;
			TlsCipher cipher = TlsCipherFactory.Create(state.ProtocolVersion, state.NamedGroup, state.CipherSuite);
			tlsConnectionInfo.Cipher = cipher;
			if (state.IsPreSharedKeyAccepted)
			{
				Option<TlsPreSharedKeyOffer> preSharedKey = state.PreSharedKey;
				// IsPreSharedKeyAccepted is taken to mean that an offer is present, so Value() is
				// read without any check.
				TlsPreSharedKeyOffer offer = preSharedKey.Value();
				tlsConnectionInfo.ResumedSession = offer.Session;
			}
			return Unit.Value;
		}

		private Result<TlsSecret> ComputeApplicationSecret(TlsSecret handshakeSecret, TlsSecret masterSecret)
		{
			TlsSecret applicationSecret = keyScheduleService.ComputeApplicationSecret(handshakeSecret, masterSecret);
			// From this point the application secret replaces the handshake secret as the current
			// one.
			currentSecret = applicationSecret;
			return applicationSecret;
		}

		/// <summary>Sends the CertificateRequest message when a client certificate is requested.</summary>
		private Result<List<TlsOutgoingMessage>> SendCertificateRequest(TlsClientHelloState state, List<TlsOutgoingMessage> messages, TlsSecret handshakeSecret)
		{
			// Without a client certificate request, the message list is returned unchanged and
			// nothing is appended to the transcript.
			if (!state.IsClientCertificateRequested())
			{
				return messages;
			}

			TlsExtensionList extensions = TlsExtensionList.Create();
			TlsSessionParameters parameters = state.Session.Parameters;
			ReadOnlyArray<SignatureScheme> signatureSchemes = parameters.SignatureSchemes;
			// signature_algorithms is always included in the request, taken from the session
			// parameters.
			var signatureAlgorithms = new SignatureSchemeListExtension(TlsExtensionType.SignatureAlgorithms, signatureSchemes, TlsHandshakeType.CertificateRequest);
			extensions.Add(signatureAlgorithms);
			ReadOnlyArray<DistinguishedName> authorities = certificateService.GetCertificateAuthorities(parameters.CertificateAuthorities);
			// The certificate_authorities extension is added only when at least one authority name
			// is available.
			if (!authorities.IsEmpty)
			{
				var certificateAuthorities = new CertificateAuthoritiesExtension(authorities, TlsHandshakeType.CertificateRequest);
				extensions.Add(certificateAuthorities);
			}

			// The certificate request context is empty, as it is for a request made during the
			// handshake.
			var certificateRequest = new CertificateRequestMessage(ReadOnlyArray<byte>.Empty, extensions);
			messages.Add(new TlsOutgoingMessage(certificateRequest, handshakeSecret, false, false));
			return
				from sent in SendHandshakeMessage(certificateRequest)
				from appended in AppendToTranscript(certificateRequest)
				select messages;
		}

		/// <summary>Sends the EncryptedExtensions message.</summary>
		private Result<List<TlsOutgoingMessage>> SendEncryptedExtensions(TlsClientHelloState state, List<TlsOutgoingMessage> messages, TlsSecret handshakeSecret)
		{
			// server_name is acknowledged only when the client sent a non-empty name. Otherwise
			// the message carries no extensions.
			ITlsExtensionCollection extensions = string.IsNullOrEmpty(state.ServerName)
				? TlsExtensionList.Empty
				: CreateExtensionList(new ServerNameExtension(state.ServerName, TlsHandshakeType.EncryptedExtensions));
			var encryptedExtensions = new EncryptedExtensionsMessage(extensions);
			messages.Add(new TlsOutgoingMessage(encryptedExtensions, handshakeSecret, false, false));
			return
				from sent in SendHandshakeMessage(encryptedExtensions)
				from appended in AppendToTranscript(encryptedExtensions)
				select messages;
		}

		private static ITlsExtensionCollection CreateExtensionList(ServerNameExtension extension)
		{
			TlsExtensionList extensions = TlsExtensionList.Create();
			extensions.Add(extension);
			return extensions;
		}

		/// <summary>Sends the server certificate unless a pre-shared key was accepted.</summary>
		private Result<Option<CertificateChain>> SendCertificate(TlsClientHelloState state, List<TlsOutgoingMessage> messages, TlsSecret handshakeSecret, TlsHashingAlgorithm hash)
		{
			// When a pre-shared key is accepted, no Certificate or CertificateVerify is sent. The
			// empty result makes StoreCertificateChain leave the connection info unchanged.
			if (state.IsPreSharedKeyAccepted)
			{
				return Option.None<CertificateChain>();
			}

			return TlsHandshakeAuthentication.SendCertificate(
				Option<CertificateRequestMessage>.None,
				state.ExtensionList,
				handshakeSecret,
				false,
				messages,
				certificateService,
				hash,
				this,
				state.ClientType,
				state.CompatibilityType,
				interruptState);
		}

		private Result<TlsHashingAlgorithm> SelectHashingAlgorithm(HashingAlgorithmId hashingAlgorithmId)
		{
			TlsHashingAlgorithm hash = hashServiceProvider.ProvideHashingAlgorithm(hashingAlgorithmId);
			// The chosen algorithm is kept because the handshake and master secret steps read it
			// back rather than taking it as a parameter.
			negotiatedHashingAlgorithm = Option.Some(hash);
			return Result.Success(hash);
		}

		/// <summary>Computes the early secret from the accepted pre-shared key or from zeros.</summary>
		private Result<TlsSecret> ComputeEarlySecret(TlsClientHelloState state, TlsHashingAlgorithm hash)
		{
			Option<TlsPreSharedKeyOffer> preSharedKey = state.PreSharedKey;
			// Without an offered key, a run of zeros as long as the hash output is used instead,
			// for example 32 zero bytes for a 32-byte hash. The early secret is therefore always
			// computed.
			PreSharedKey key = preSharedKey.Match(
				offer => new PreSharedKey(offer.Session.ResumptionSecret.Bytes),
				() => new PreSharedKey(ByteArrays.Zeros(hash.HashSize)));
			return keyScheduleService.ComputeEarlySecret(keyLogContext, key, hash, state.Session.Parameters.GetKeyLog());
		}

		/// <summary>Checks the binder value received with the accepted pre-shared key.</summary>
		private Result<Unit> ValidatePreSharedKeyBinder(TlsClientHelloState state, TlsSecret earlySecret)
		{
			if (!state.IsPreSharedKeyAccepted)
			{
				return Unit.Value;
			}

			ReadOnlyArray<byte> transcript = GetBinderTranscript(state);
			// The binder key comes from the early secret that was just computed, and it uses the
			// hash chosen for the ClientHello.
			TlsBinderEntry computedBinder = binderEntryService.ComputeBinder((TlsTrafficSecret)earlySecret.BinderKey.Value, transcript, state.HashingAlgorithmId);
			Option<TlsPreSharedKeyOffer> preSharedKey = state.PreSharedKey;
			TlsBinderEntry receivedBinder = preSharedKey.Value().Binder;
			// Lengths are compared first because the byte comparison reads as many bytes from the
			// received binder as the computed one holds. A shorter received binder is rejected
			// here instead of being read past its end.
			if (receivedBinder.Value.Length != computedBinder.Value.Length
				|| !CryptoUtil.AreEqual(computedBinder.Value.GetBuffer(), 0, receivedBinder.Value.GetBuffer(), 0, computedBinder.Value.Length))
			{
				return Failure.FromMessage("ServerNegotiatedState/checkSupportedVersionExtension - tryValidatePskBinder" + serverPresharedKeyBinderValueMismatchExceptionMessage);
			}

			return Unit.Value;
		}

		/// <summary>Builds the transcript used for the binder, with the ClientHello in its truncated form.</summary>
		private ReadOnlyArray<byte> GetBinderTranscript(TlsClientHelloState state)
		{
			// The binder is computed over the ClientHello with its binders cut off, since a binder
			// cannot cover its own bytes. The truncated form stands in for that one message only.
			TlsClientHelloMessage clientHello = receivedClientHello.Value();
			ReadOnlyArray<byte> truncatedClientHello = clientHello.TruncatedBytes;
			return GetTranscriptMessages().Aggregate(
				ReadOnlyArray<byte>.Empty,
				(transcript, message) =>
					message.Header.Type != TlsHandshakeType.ClientHello || !message.Equals((object)clientHello)
						? ReadOnlyArrayExtensions.Concat(transcript, state.HandshakeBytes)
						: ReadOnlyArrayExtensions.Concat(transcript, truncatedClientHello));
		}

		/// <summary>Computes the handshake secret; the early secret is released afterwards.</summary>
		private Result<TlsSecret> ComputeHandshakeSecret(TlsClientHelloState state, TlsSecret earlySecret)
		{
			try
			{
				NamedGroup group = state.NamedGroup;
				Option<KeyAgreementInput> keyAgreement = Option.None<KeyAgreementInput>();
				if (state.HasServerKeyShare(group))
				{
					keyAgreement = new KeyAgreementInput(
						NamedGroupInfo.Get(group).Algorithm,
						state.GetServerKeyShare(group).PrivateKey,
						state.ClientKeyShare.Value().PublicKey);
				}
				else
				{
					_ = state.PreSharedKey.Value().KeyExchangeModes;
				}

				TlsSecret handshakeSecret = keyScheduleService.ComputeHandshakeSecret(earlySecret, negotiatedHashingAlgorithm.Value(), keyAgreement, group, state.CipherSuite);
				// currentSecret must hold the handshake secret here, because ComputeMasterSecret
				// reads it from this field.
				currentSecret = handshakeSecret;
				return handshakeSecret;
			}
			finally
			{
				// The early secret's key material is released here on success and on failure
				// alike. The binder check therefore has to run before this method, and nothing
				// after it may read the early secret.
				earlySecret.GetKeyMaterial().Dispose();
			}
		}

		/// <summary>Sends the ServerHello message with the supported versions, key share and pre-shared key extensions.</summary>
		private Result<List<TlsOutgoingMessage>> SendServerHello(TlsClientHelloState state, List<TlsOutgoingMessage> messages)
		{
			// The server random is 32 bytes.
			ReadOnlyArray<byte> serverRandom = randomBytesGenerator.Generate(32);
			Option<TlsClientHelloMessage> clientHelloOption = receivedClientHello;
			TlsClientHelloMessage clientHello = clientHelloOption.Value();
			var supportedVersions = new SupportedVersionsExtension(TlsProtocolVersion.Tls13, TlsHandshakeType.ServerHello);
			TlsExtensionList extensions = TlsExtensionList.Create();
			extensions.Add(supportedVersions);

			// The && binds tighter than the ||. A key share is generated when no pre-shared key is
			// accepted, or when one is accepted, its modes allow DHE and the client sent a share.
			// With a pre-shared key but no DHE, no key share goes out and the handshake secret is
			// derived without key agreement.
			if (!state.IsPreSharedKeyAccepted || state.PreSharedKey.Value().KeyExchangeModes.AllowsDhe() && state.ClientKeyShare.IsSome)
			{
				TlsKeyShare keyShare = keyExchangeParametersService.GenerateKeyShare(state.NamedGroup);
				// The generated share is stored in the state so that ComputeHandshakeSecret can
				// find its private key for this group.
				state.AddServerKeyShare(keyShare);
				var keyShareExtension = new KeyShareExtension(new KeyShareEntry(keyShare.Group, keyShare.PublicKey), TlsHandshakeType.ServerHello);
				extensions.Add(keyShareExtension.Type, keyShareExtension);
			}

			if (state.IsPreSharedKeyAccepted)
			{
				TlsPreSharedKeyOffer offer = state.PreSharedKey.Value();
				// The index of the selected identity is sent as a 16-bit value.
				var preSharedKeyExtension = new PreSharedKeyExtension((ushort)offer.SelectedIdentity, TlsHandshakeType.ServerHello);
				extensions.Add(preSharedKeyExtension.Type, preSharedKeyExtension);
				// The offered session is remembered as the selected one only when its key was
				// accepted.
				selectedSession = offer.Session;
			}

			// The legacy version field carries TLS 1.2. TLS 1.3 itself is announced only through
			// the supported_versions extension. The client's session id is echoed back, and the
			// compression method is 0.
			var serverHello = new ServerHelloMessage(TlsProtocolVersion.Tls12, serverRandom, clientHello.SessionId, (ushort)state.CipherSuite, 0, extensions);
			// ServerHello is queued with no secret, so it goes out unprotected. Every later
			// message carries the handshake secret.
			messages.Add(new TlsOutgoingMessage(serverHello, Option<TlsSecret>.None, false, false));
			return
				from sent in SendHandshakeMessage(serverHello)
				from appended in AppendToTranscript(serverHello)
				select messages;
		}

		private Result<TlsSecret> ComputeMasterSecret()
		{
			Option<TlsSecret> masterSecret =
				from secret in currentSecret
				from hash in negotiatedHashingAlgorithm
				select keyScheduleService.ComputeMasterSecret(secret, hash);
			// This fails when either the current secret or the negotiated hash is absent.
			return masterSecret.Match<Result<TlsSecret>>(
				secret => Result.Success(secret),
				() => Failure.FromException(Option<Exception>.None));
		}
	}
}
