using System;
using Rebex.Net.Tls13.CryptoServices.KeySchedule;
using galnovex;
using Rebex.Security.Cryptography;

namespace Rebex.Net.Tls13.CryptoServices
{
	/// <summary>
	/// Derives the TLS 1.3 key schedule stage by stage; each call takes the previous
	/// KeyScheduleResult and returns a new validated one, so callers must chain early, handshake,
	/// application and update steps in that order.
	/// </summary>
	sealed class HandshakeCipherKeyDeriver: IHandshakeCipherKeyDeriver, IDisposable
	{
		#region Private and internal members

		private const string KeyDerivationFunction_Hmac = "HMAC";

		private readonly IHandshakeTlsAeadTransformProvider _handshakeTlsAeadTransformProvider;
		private readonly IHandshakeSecretDeriverProvider _handshakeSecretDeriverProvider;

		private bool _disposed;

		#endregion

		#region Constructors
		public HandshakeCipherKeyDeriver(IHandshakeSecretDeriverProvider handshakeSecretDeriverProvider, IHandshakeTlsAeadTransformProvider tlsAeadTransformProvider)
		{
			if (handshakeSecretDeriverProvider == null)
			{
				throw new ArgumentNullException(nameof(handshakeSecretDeriverProvider));
			}

			if (tlsAeadTransformProvider == null)
			{
				throw new ArgumentNullException(nameof(tlsAeadTransformProvider));
			}

			_handshakeSecretDeriverProvider = handshakeSecretDeriverProvider;
			_handshakeTlsAeadTransformProvider = tlsAeadTransformProvider;
		}
		#endregion

		#region IHandshakeCipherKeyDeriver members

		/// <summary>
		/// Starts the schedule: Early Secret = HKDF-Extract(zero salt, PSK), then the client early
		/// traffic secret over the transcript hash and the binder key over the empty hash.
		/// </summary>
		public KeyScheduleResult DeriveEarlySecrets(EndPointRole role, SecretKey psk, IHandshakeHashService hashService, RecordSequenceState sequenceState = null)
		{
			if (role == EndPointRole.Undefined)
			{
				throw new ArgumentException(nameof(role));
			}

			if (!psk.IsValid)
			{
				throw new ArgumentException(nameof(psk));
			}

			if (hashService == null)
			{
				throw new ArgumentNullException(nameof(hashService));
			}

			koluc hashSize = hashService.HashSize;
			// TLS 1.3 uses an all-zero salt of hash length for the first extract.
			DerivedSecret salt = DerivedSecret.CreateZeroed(hashService.HashType);

			ReadOnlyMemory<byte> pskKey = psk.Key;
			// Without a PSK the extract input is a zeroed key of hash length, e.g. 32 zero bytes
			// for SHA-256, as the key schedule requires.
			SecretKey inputKey = pskKey.IsEmpty ? new SecretKey(hashService.HashType.ttkjq()) : psk;

			var earlySecret = new StageSecret(Hkdf.Extract((ReadOnlyMemory<byte>)salt, inputKey, (int)hashSize, hashService.HashType), hashSize);
			var clientEarlyTrafficSecret = new ClientTrafficSecret(TlsKeyDerivation.DeriveSecret(earlySecret, TlsLabels.ClientEarlyTraffic, hashService.TranscriptHash, hashService.HashType), hashSize);
			// The binder key is derived over the empty hash, not the transcript, so it does not
			// depend on the messages exchanged so far.
			var binderKey = new BinderKey(TlsKeyDerivation.DeriveSecret(earlySecret, TlsLabels.PskBinder, hashService.EmptyHash, hashService.HashType), hashSize);

			// No server traffic secret or resumption secret exists at this stage, so both stay
			// default.
			var secrets = new KeyScheduleSecrets(earlySecret, clientEarlyTrafficSecret, default(ServerTrafficSecret), binderKey, default(ResumptionMasterSecret));
			// No encryptor or decryptor is built here; early data protection is set up elsewhere
			// from these secrets.
			return new Tls13KeyScheduleResult(
				role,
				KeyScheduleType.EarlyData,
				Optional<RecordEncryptor>.None,
				Optional<RecordDecryptor>.None,
				secrets,
				hashService.HashType,
				default(StandardCipherSuite),
				sequenceState).Validated();
		}

		/// <summary>
		/// Only valid after application secrets exist; the transcript must cover the full handshake
		/// when this is called.
		/// </summary>
		public KeyScheduleResult DeriveResumptionMasterSecret(KeyScheduleResult lastKeyScheduleResult, IHandshakeHashService hashService)
		{
			CheckSchedulingParameters(lastKeyScheduleResult, hashService);

			if (lastKeyScheduleResult.KeyScheduleType != KeyScheduleType.Application)
			{
				throw new ArgumentException(nameof(lastKeyScheduleResult));
			}

			KeyScheduleSecrets lastSecrets = lastKeyScheduleResult.Secrets;
			// The resumption master secret is derived from the master secret (the application
			// StageSecret) with the current transcript hash.
			var resumptionMasterSecret = new ResumptionMasterSecret(TlsKeyDerivation.DeriveSecret(lastSecrets.StageSecret, TlsLabels.ResumptionMaster, hashService.TranscriptHash, hashService.HashType), hashService.HashSize);
			var secrets = new KeyScheduleSecrets(lastSecrets.StageSecret, lastSecrets.ClientTrafficSecret, lastSecrets.ServerTrafficSecret, lastSecrets.BinderKey, resumptionMasterSecret);

			// Keeps the existing encryptor, decryptor and sequence numbers; only the secrets gain
			// the resumption master secret.
			return new Tls13KeyScheduleResult(
				lastKeyScheduleResult.Role,
				KeyScheduleType.Application,
				lastKeyScheduleResult.Encryptor,
				lastKeyScheduleResult.Decryptor,
				secrets,
				lastKeyScheduleResult.HashAlgorithmId,
				lastKeyScheduleResult.CipherSuite,
				lastKeyScheduleResult.SequenceState).Validated();
		}

		/// <summary>
		/// The limited variant defers one direction's protector (see CreateKeySchedule) until
		/// CompleteHandshakeSecrets is called.
		/// </summary>
		public KeyScheduleResult DeriveHandshakeLimitedSecrets(KeyScheduleResult lastKeyScheduleResult, IHandshakeHashService hashService, Optional<KeyShare> keyShare, KeyExchangeGroup? group, StandardCipherSuite cipherSuite)
		{
			return DeriveHandshakeSecretsCore(lastKeyScheduleResult, hashService, keyShare, group, cipherSuite, KeyScheduleType.HandshakeLimited);
		}

		public KeyScheduleResult DeriveHandshakeSecrets(KeyScheduleResult lastKeyScheduleResult, IHandshakeHashService hashService, Optional<KeyShare> keyShare, KeyExchangeGroup? group, StandardCipherSuite cipherSuite)
		{
			return DeriveHandshakeSecretsCore(lastKeyScheduleResult, hashService, keyShare, group, cipherSuite, KeyScheduleType.Handshake);
		}

		/// <summary>
		/// Server only: sends with the application encryptor while still reading handshake records
		/// with the handshake decryptor.
		/// </summary>
		public KeyScheduleResult CombineHandshakeAndApplicationSecrets(KeyScheduleResult handshakeSecrets, KeyScheduleResult appSecrets)
		{
			if (handshakeSecrets == null)
			{
				throw new ArgumentNullException(nameof(handshakeSecrets));
			}

			if (appSecrets == null)
			{
				throw new ArgumentNullException(nameof(appSecrets));
			}

			if (handshakeSecrets.KeyScheduleType != KeyScheduleType.Handshake || handshakeSecrets.Role != EndPointRole.Server)
			{
				throw new ArgumentException(nameof(handshakeSecrets));
			}

			if (appSecrets.KeyScheduleType != KeyScheduleType.Application || appSecrets.Role != EndPointRole.Server)
			{
				throw new ArgumentException(nameof(appSecrets));
			}

			// The write sequence number comes from the application keys because the application
			// encryptor is the one that sends; read numbers stay with the handshake state.
			ulong? writeSequenceNumber = appSecrets.SequenceState.WriteSequenceNumber;
			var result = new Tls13KeyScheduleResult(
				handshakeSecrets.Role,
				KeyScheduleType.HandshakeWithAppSecretsEncryptor,
				appSecrets.Encryptor,
				handshakeSecrets.Decryptor,
				Optional<RecordEncryptor>.None,
				Optional<RecordDecryptor>.None,
				handshakeSecrets.Secrets,
				handshakeSecrets.HashAlgorithmId,
				handshakeSecrets.CipherSuite,
				appSecrets,
				handshakeSecrets.SequenceState.WithSequenceNumbers(null, writeSequenceNumber, null));
			// The encryptor now belongs to the combined result; detaching it from that result
			// keeps the shared encryptor from being released twice.
			result.DetachEncryptor();

			return result;
		}

		/// <summary>
		/// Turns a HandshakeLimited result into a full Handshake one by activating the deferred
		/// protector; a Handshake result is returned unchanged.
		/// </summary>
		public KeyScheduleResult CompleteHandshakeSecrets(KeyScheduleResult lastKeyScheduleResult)
		{
			if (lastKeyScheduleResult == null)
			{
				throw new ArgumentNullException(nameof(lastKeyScheduleResult));
			}

			if (lastKeyScheduleResult.KeyScheduleType != KeyScheduleType.HandshakeLimited && lastKeyScheduleResult.KeyScheduleType != KeyScheduleType.Handshake)
			{
				throw new ArgumentException(nameof(lastKeyScheduleResult));
			}

			if (lastKeyScheduleResult.KeyScheduleType == KeyScheduleType.Handshake)
			{
				return lastKeyScheduleResult;
			}

			bool isClient = lastKeyScheduleResult.Role == EndPointRole.Client;
			KeyScheduleSecrets lastSecrets = lastKeyScheduleResult.Secrets;

			// Client activates its pending encryptor, server its pending decryptor, mirroring the
			// deferral in CreateKeySchedule.
			return new Tls13KeyScheduleResult(
				lastKeyScheduleResult.Role,
				KeyScheduleType.Handshake,
				isClient ? lastKeyScheduleResult.PendingEncryptor : lastKeyScheduleResult.Encryptor,
				isClient ? lastKeyScheduleResult.Decryptor : lastKeyScheduleResult.PendingDecryptor,
				new KeyScheduleSecrets(lastSecrets.StageSecret, lastSecrets.ClientTrafficSecret, lastSecrets.ServerTrafficSecret, default(BinderKey), default(ResumptionMasterSecret)),
				lastKeyScheduleResult.HashAlgorithmId,
				lastKeyScheduleResult.CipherSuite,
				lastKeyScheduleResult.SequenceState.ForHandshake()).Validated();
		}

		/// <summary>
		/// Master secret = HKDF-Extract(Derive-Secret(handshake secret, "derived", empty hash),
		/// zero key); the transcript must end at server Finished.
		/// </summary>
		public KeyScheduleResult DeriveApplicationSecrets(KeyScheduleResult lastKeyScheduleResult, IHandshakeHashService hashService)
		{
			CheckSchedulingParameters(lastKeyScheduleResult, hashService);

			DerivedSecret salt = DeriveSalt(lastKeyScheduleResult.Secrets.StageSecret, hashService);
			var masterSecret = new StageSecret(Hkdf.Extract((ReadOnlyMemory<byte>)salt, new SecretKey(hashService.HashType.ttkjq()), (int)hashService.HashSize, hashService.HashType), hashService.HashSize);

			return DeriveTrafficSecrets(lastKeyScheduleResult, KeyScheduleType.Application, hashService, lastKeyScheduleResult.CipherSuite, masterSecret, TlsLabels.ClientApplicationTraffic, TlsLabels.ServerApplicationTraffic);
		}

		/// <summary>
		/// Ratchets both traffic secrets with the "traffic upd" label; stage secret, hash and
		/// cipher suite are kept and sequence numbers reset to 0.
		/// </summary>
		public KeyScheduleResult UpdateTrafficSecrets(KeyScheduleResult lastKeyScheduleResult)
		{
			KeyScheduleSecrets lastSecrets = lastKeyScheduleResult.Secrets;
			ClientTrafficSecret clientTrafficSecret = UpdateClientTrafficSecret(lastSecrets.ClientTrafficSecret, lastKeyScheduleResult.HashAlgorithmId);
			ServerTrafficSecret serverTrafficSecret = UpdateServerTrafficSecret(lastSecrets.ServerTrafficSecret, lastKeyScheduleResult.HashAlgorithmId);

			return CreateKeySchedule(lastKeyScheduleResult, KeyScheduleType.Application, lastKeyScheduleResult.CipherSuite, lastSecrets.StageSecret, clientTrafficSecret, serverTrafficSecret);
		}

		/// <summary>
		/// Only the sending direction moves to new keys; the old decryptor and the new client
		/// secret slot are carried over as written.
		/// </summary>
		public KeyScheduleResult UpdateSendingKeys(KeyScheduleResult lastKeyScheduleResult)
		{
			KeyScheduleResult updated = UpdateTrafficSecrets(lastKeyScheduleResult);
			KeyScheduleSecrets lastSecrets = lastKeyScheduleResult.Secrets;

			KeyScheduleResult result = new Tls13KeyScheduleResult(
				updated.Role,
				updated.KeyScheduleType,
				updated.Encryptor,
				lastKeyScheduleResult.Decryptor,
				Optional<RecordEncryptor>.None,
				Optional<RecordDecryptor>.None,
				new KeyScheduleSecrets(lastSecrets.StageSecret, updated.Secrets.ClientTrafficSecret, lastSecrets.ServerTrafficSecret, lastSecrets.BinderKey, lastSecrets.ResumptionMasterSecret),
				lastKeyScheduleResult.HashAlgorithmId,
				lastKeyScheduleResult.CipherSuite,
				(KeyScheduleResult)null,
				lastKeyScheduleResult.SequenceState.AfterSendingKeysUpdate()).Validated();

			// Ownership moves into the result: the old decryptor and the new encryptor are
			// detached from their sources so disposing those does not close what the result now
			// holds.
			lastKeyScheduleResult.DetachDecryptor();
			updated.DetachEncryptor();

			return result;
		}

		/// <summary>
		/// Counterpart of UpdateSendingKeys: only the receiving direction gets new keys.
		/// </summary>
		public KeyScheduleResult UpdateReceivingKeys(KeyScheduleResult lastKeyScheduleResult)
		{
			KeyScheduleResult updated = UpdateTrafficSecrets(lastKeyScheduleResult);
			KeyScheduleSecrets lastSecrets = lastKeyScheduleResult.Secrets;

			KeyScheduleResult result = new Tls13KeyScheduleResult(
				updated.Role,
				updated.KeyScheduleType,
				lastKeyScheduleResult.Encryptor,
				updated.Decryptor,
				Optional<RecordEncryptor>.None,
				Optional<RecordDecryptor>.None,
				new KeyScheduleSecrets(lastSecrets.StageSecret, lastSecrets.ClientTrafficSecret, updated.Secrets.ServerTrafficSecret, lastSecrets.BinderKey, lastSecrets.ResumptionMasterSecret),
				lastKeyScheduleResult.HashAlgorithmId,
				lastKeyScheduleResult.CipherSuite,
				(KeyScheduleResult)null,
				lastKeyScheduleResult.SequenceState.AfterReceivingKeysUpdate()).Validated();

			// Same ownership move as in UpdateSendingKeys, with the directions swapped.
			lastKeyScheduleResult.DetachEncryptor();
			updated.DetachDecryptor();

			return result;
		}

		/// <summary>
		/// Extracts the application result that CombineHandshakeAndApplicationSecrets stored inside
		/// the combined handshake result.
		/// </summary>
		public KeyScheduleResult GetApplicationSecrets(KeyScheduleResult handshakeSecretsWithAppSecretsEncryptor)
		{
			if (handshakeSecretsWithAppSecretsEncryptor == null)
			{
				throw new ArgumentNullException(nameof(handshakeSecretsWithAppSecretsEncryptor));
			}

			if (handshakeSecretsWithAppSecretsEncryptor.KeyScheduleType != KeyScheduleType.HandshakeWithAppSecretsEncryptor
				|| handshakeSecretsWithAppSecretsEncryptor.ApplicationSecrets.IsNone
				|| handshakeSecretsWithAppSecretsEncryptor.ApplicationSecrets.GetValue().KeyScheduleType != KeyScheduleType.Application)
			{
				throw new ArgumentException(nameof(handshakeSecretsWithAppSecretsEncryptor));
			}

			return handshakeSecretsWithAppSecretsEncryptor.ApplicationSecrets.GetValue();
		}

		#endregion

		#region IDisposable members

		/// <summary>
		/// Holds nothing to release; the flag only serves the debug-only CheckDisposed.
		/// </summary>
		public void Dispose()
		{
			if (_disposed)
			{
				return;
			}

			_disposed = true;
		}

		[System.Diagnostics.Conditional("DEBUG")]
		private void CheckDisposed()
		{
			if (_disposed)
			{
				DisposeGuard.ThrowObjectDisposed(GetType());
			}
		}

		#endregion

		#region Core
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private static ClientTrafficSecret UpdateClientTrafficSecret(ClientTrafficSecret secret, HashingAlgorithmId hashAlgorithmId)
		{
			koluc hashSize = hashAlgorithmId.ifgmo();
			// The next secret is expanded with an empty context to the hash length, e.g. 32 bytes
			// for SHA-256.
			return new ClientTrafficSecret(TlsKeyDerivation.ExpandLabel(secret, TlsLabels.TrafficUpdate, new LabelContext(ReadOnlyMemory<byte>.Empty), (int)hashSize, hashAlgorithmId), hashSize);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private static ServerTrafficSecret UpdateServerTrafficSecret(ServerTrafficSecret secret, HashingAlgorithmId hashAlgorithmId)
		{
			koluc hashSize = hashAlgorithmId.ifgmo();
			return new ServerTrafficSecret(TlsKeyDerivation.ExpandLabel(secret, TlsLabels.TrafficUpdate, new LabelContext(ReadOnlyMemory<byte>.Empty), (int)hashSize, hashAlgorithmId), hashSize);
		}

		private static void CheckSchedulingParameters(KeyScheduleResult lastKeyScheduleResult, IHandshakeHashService hashService)
		{
			if (lastKeyScheduleResult == null)
			{
				throw new ArgumentNullException(nameof(lastKeyScheduleResult));
			}

			if (hashService == null)
			{
				throw new ArgumentNullException(nameof(hashService));
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private KeyScheduleResult DeriveTrafficSecrets(KeyScheduleResult lastKeyScheduleResult, KeyScheduleType keyScheduleType, IHandshakeHashService hashService, StandardCipherSuite cipherSuite, StageSecret stageSecret, TlsLabel clientTrafficLabel, TlsLabel serverTrafficLabel)
		{
			koluc hashSize = hashService.HashSize;

			var clientTrafficSecret = new ClientTrafficSecret(TlsKeyDerivation.DeriveSecret(stageSecret, clientTrafficLabel, hashService.TranscriptHash, hashService.HashType), hashSize);
			var serverTrafficSecret = new ServerTrafficSecret(TlsKeyDerivation.DeriveSecret(stageSecret, serverTrafficLabel, hashService.TranscriptHash, hashService.HashType), hashSize);

			return CreateKeySchedule(lastKeyScheduleResult, keyScheduleType, cipherSuite, stageSecret, clientTrafficSecret, serverTrafficSecret);
		}

		/// <summary>
		/// Expands write keys and IVs for both directions, then builds the encryptor for this
		/// side's writes and the decryptor for the peer's writes.
		/// </summary>
		private KeyScheduleResult CreateKeySchedule(KeyScheduleResult lastKeyScheduleResult, KeyScheduleType keyScheduleType, StandardCipherSuite cipherSuite, StageSecret stageSecret, ClientTrafficSecret clientTrafficSecret, ServerTrafficSecret serverTrafficSecret)
		{
			CipherKeySpec keySpec = _handshakeTlsAeadTransformProvider.GetCipherKeySpec(cipherSuite);
			HashingAlgorithmId hashAlgorithmId = lastKeyScheduleResult.HashAlgorithmId;
			ClientWriteKey clientWriteKey = DeriveClientWriteKey(clientTrafficSecret, keySpec, hashAlgorithmId);
			IvLength ivLength = _handshakeTlsAeadTransformProvider.GetIvLength(cipherSuite);
			ClientWriteIV clientWriteIV = DeriveClientWriteIV(clientTrafficSecret, ivLength, hashAlgorithmId);
			ServerWriteKey serverWriteKey = DeriveServerWriteKey(serverTrafficSecret, keySpec, hashAlgorithmId);
			ServerWriteIV serverWriteIV = DeriveServerWriteIV(serverTrafficSecret, ivLength, hashAlgorithmId);

			EndPointRole role = lastKeyScheduleResult.Role;
			bool isClient = role == EndPointRole.Client;

			RecordEncryptor encryptor = isClient
				? CreateClientEncryptor(_handshakeTlsAeadTransformProvider, cipherSuite, clientWriteKey, clientWriteIV)
				: CreateServerEncryptor(_handshakeTlsAeadTransformProvider, cipherSuite, serverWriteKey, serverWriteIV);
			RecordDecryptor decryptor = isClient
				? CreateServerDecryptor(_handshakeTlsAeadTransformProvider, cipherSuite, serverWriteKey, serverWriteIV)
				: CreateClientDecryptor(_handshakeTlsAeadTransformProvider, cipherSuite, clientWriteKey, clientWriteIV);

			// In HandshakeLimited, a client holds back its encryptor and a server its decryptor;
			// they sit in the pending slots until CompleteHandshakeSecrets.
			bool deferEncryptor = isClient && keyScheduleType == KeyScheduleType.HandshakeLimited;
			bool deferDecryptor = !isClient && keyScheduleType == KeyScheduleType.HandshakeLimited;

			KeyScheduleSecrets lastSecrets = lastKeyScheduleResult.Secrets;

			return new Tls13KeyScheduleResult(
				role,
				keyScheduleType,
				deferEncryptor ? Optional<RecordEncryptor>.None : bwznh.auxjd(encryptor),
				deferDecryptor ? Optional<RecordDecryptor>.None : bwznh.auxjd(decryptor),
				deferEncryptor ? bwznh.auxjd(encryptor) : Optional<RecordEncryptor>.None,
				deferDecryptor ? bwznh.auxjd(decryptor) : Optional<RecordDecryptor>.None,
				new KeyScheduleSecrets(stageSecret, clientTrafficSecret, serverTrafficSecret, lastSecrets.BinderKey, lastSecrets.ResumptionMasterSecret),
				hashAlgorithmId,
				cipherSuite,
				(KeyScheduleResult)null,
				lastKeyScheduleResult.SequenceState.WithSequenceNumbers(0ul, 0ul, null)).Validated();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private static RecordDecryptor CreateServerDecryptor(IServerDecryptorFactory factory, StandardCipherSuite cipherSuite, ServerWriteKey key, ServerWriteIV iv)
		{
			// The IV must be set before the decryptor is used, since the AEAD nonce is built from
			// it and the sequence number.
			RecordDecryptor result = factory.CreateServerDecryptor(cipherSuite, key);
			result.SetServerWriteIV(iv);
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private static RecordDecryptor CreateClientDecryptor(IClientDecryptorFactory factory, StandardCipherSuite cipherSuite, ClientWriteKey key, ClientWriteIV iv)
		{
			RecordDecryptor result = factory.CreateClientDecryptor(cipherSuite, key);
			result.SetClientWriteIV(iv);
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private static RecordEncryptor CreateServerEncryptor(IServerEncryptorFactory factory, StandardCipherSuite cipherSuite, ServerWriteKey key, ServerWriteIV iv)
		{
			RecordEncryptor result = factory.CreateServerEncryptor(cipherSuite, key);
			result.SetServerWriteIV(iv);
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private static RecordEncryptor CreateClientEncryptor(IClientEncryptorFactory factory, StandardCipherSuite cipherSuite, ClientWriteKey key, ClientWriteIV iv)
		{
			RecordEncryptor result = factory.CreateClientEncryptor(cipherSuite, key);
			result.SetClientWriteIV(iv);
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private static ServerWriteIV DeriveServerWriteIV(ServerTrafficSecret secret, IvLength ivLength, HashingAlgorithmId hashAlgorithmId)
		{
			return new ServerWriteIV(ExpandIV(secret, hashAlgorithmId, ivLength), ivLength);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private static ClientWriteIV DeriveClientWriteIV(ClientTrafficSecret secret, IvLength ivLength, HashingAlgorithmId hashAlgorithmId)
		{
			return new ClientWriteIV(ExpandIV(secret, hashAlgorithmId, ivLength), ivLength);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private static ServerWriteKey DeriveServerWriteKey(ServerTrafficSecret secret, CipherKeySpec keySpec, HashingAlgorithmId hashAlgorithmId)
		{
			return new ServerWriteKey(ExpandKey(secret, hashAlgorithmId, keySpec), keySpec);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private ClientWriteKey DeriveClientWriteKey(ClientTrafficSecret secret, CipherKeySpec keySpec, HashingAlgorithmId hashAlgorithmId)
		{
			return new ClientWriteKey(ExpandKey(secret, hashAlgorithmId, keySpec), keySpec);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private static ReadOnlyMemory<byte> ExpandIV(ISecretMaterial secret, HashingAlgorithmId hashAlgorithmId, IvLength ivLength)
		{
			// The IV length comes from the cipher suite, e.g. 12 bytes for the AEAD suites,
			// independent of the hash size.
			return (ReadOnlyMemory<byte>)TlsKeyDerivation.ExpandLabel(secret, TlsLabels.Iv, new LabelContext(ReadOnlyMemory<byte>.Empty), (int)ivLength, hashAlgorithmId);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private static ReadOnlyMemory<byte> ExpandKey(ISecretMaterial secret, HashingAlgorithmId hashAlgorithmId, CipherKeySpec keySpec)
		{
			return (ReadOnlyMemory<byte>)TlsKeyDerivation.ExpandLabel(secret, TlsLabels.Key, new LabelContext(ReadOnlyMemory<byte>.Empty), keySpec.KeyLength, hashAlgorithmId);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private static DerivedSecret DeriveSalt(StageSecret stageSecret, IHandshakeHashService hashService)
		{
			return new DerivedSecret(TlsKeyDerivation.DeriveSecret(stageSecret, TlsLabels.Derived, hashService.EmptyHash, hashService.HashType), hashService.HashSize);
		}

		/// <summary>
		/// Used when there is no key share (PSK-only); a zeroed key of hash length replaces the
		/// shared secret.
		/// </summary>
		private static ISecretMaterial ExtractWithoutKeyShare(IHandshakeHashService hashService, DerivedSecret salt)
		{
			return Hkdf.Extract((ReadOnlyMemory<byte>)salt, new SecretKey(hashService.HashType.ttkjq()), (int)hashService.HashSize, hashService.HashType);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private ISecretMaterial ExtractWithKeyShare(IHandshakeHashService hashService, KeyShare keyShare, KeyExchangeGroup group, DerivedSecret salt)
		{
			// The agreement object holds the local private key and is disposed right after the
			// derivation.
			using (IKeyAgreement keyAgreement = _handshakeSecretDeriverProvider.CreateKeyAgreement(group, keyShare.LocalPrivateKey))
			{
				// The key agreement performs the HKDF extract as an HMAC keyed with the salt, over
				// the shared secret.
				return keyAgreement.DeriveKeyMaterial(keyShare.PeerPublicKey, new KeyDerivationParameters
				{
					HashAlgorithm = hashService.HashType,
					HmacKey = salt.Value.ToArray(),
					KeyDerivationFunction = KeyDerivationFunction_Hmac
				});
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private KeyScheduleResult DeriveHandshakeSecretsCore(KeyScheduleResult lastKeyScheduleResult, IHandshakeHashService hashService, Optional<KeyShare> keyShare, KeyExchangeGroup? group, StandardCipherSuite cipherSuite, KeyScheduleType keyScheduleType)
		{
			CheckSchedulingParameters(lastKeyScheduleResult, hashService);

			// Salt = Derive-Secret(previous stage secret, "derived", empty hash), as the key
			// schedule chains the stages.
			DerivedSecret salt = DeriveSalt(lastKeyScheduleResult.Secrets.StageSecret, hashService);
			ISecretMaterial handshakeSecretMaterial = keyShare.HasValue
				? ExtractWithKeyShare(hashService, keyShare.GetValue(), group.Value, salt)
				: ExtractWithoutKeyShare(hashService, salt);
			var handshakeSecret = new StageSecret((SecretMaterial)handshakeSecretMaterial, hashService.HashSize);

			return DeriveTrafficSecrets(lastKeyScheduleResult, keyScheduleType, hashService, cipherSuite, handshakeSecret, TlsLabels.ClientHandshakeTraffic, TlsLabels.ServerHandshakeTraffic);
		}

		#endregion
	}
}
