/*
 * The TLS 1.3 key schedule (ueaut): derives the secrets, write keys and IVs stage by stage.
 */
using System;
using Rebex.Net.Tls13;
using Rebex.Net.Tls13.CryptoServices.KeySchedule;
using Rebex.Security.Cryptography;

namespace galnovex
{
	/// <summary>
	/// Derives the TLS 1.3 key schedule stage by stage; each call takes the previous
	/// vnjnr and returns a new one, so callers must chain early, handshake,
	/// application and update steps in that order.
	/// </summary>
	internal sealed class HandshakeCipherKeyDeriver : ueaut, IDisposable
	{
		#region Private and internal members

		private const string KeyDerivationFunction_Hmac = "HMAC";

		private readonly fcllx _handshakeTlsAeadTransformProvider;
		private readonly sjnkk _handshakeSecretDeriverProvider;

		private bool _disposed;

		#endregion

		#region Constructors
		/// <summary>
		/// Both providers are required and kept for the instance's lifetime. The sjnkk one supplies
		/// key agreement objects for the handshake extract, and the fcllx one supplies key and IV
		/// sizes and serves as all four encryptor and decryptor factories.
		/// </summary>
		public HandshakeCipherKeyDeriver(sjnkk handshakeSecretDeriverProvider, fcllx tlsAeadTransformProvider)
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
		/// First stage of the chain: it builds the early secret from the PSK and a salt, then
		/// derives the client early traffic secret and the binder key from that secret. Role yjgtu
		/// and a psk without ijfgf are rejected, and sequenceState may be null; it is passed
		/// through as given.
		/// </summary>
		public vnjnr qpxdm(ectur role, dxlvx psk, prtjh hashService, pdexh sequenceState = null)
		{
			if (role == ectur.yjgtu)
			{
				throw new ArgumentException(nameof(role));
			}

			if (!psk.ijfgf)
			{
				throw new ArgumentException(nameof(psk));
			}

			if (hashService == null)
			{
				throw new ArgumentNullException(nameof(hashService));
			}

			koluc hashSize = hashService.crgkf;
			// There is no earlier stage secret to derive a salt from, so the salt is the ttkjq
			// buffer of the hash algorithm.
			qebve salt = new qebve(hashService.iqnru.ttkjq());

			twqcv<byte> pskKey = psk.skmfi;
			// When the PSK bytes are empty, the ttkjq buffer becomes the input key, so the extract
			// still runs and later stages chain the same way with or without a PSK.
			dxlvx inputKey = pskKey.Length == 0 ? new dxlvx(hashService.iqnru.ttkjq()) : psk;

			var earlySecret = new ptioq(vxlma.kxaqp((twqcv<byte>)salt, inputKey, (int)hashSize, hashService.iqnru), hashSize);
			// The traffic secret uses the hypej hash input and the binder key uses yptmb; swapping
			// them changes both derived values.
			var clientEarlyTrafficSecret = new yrcib(cbdtl.DeriveSecret((epfek)earlySecret, azhqy.ClientEarlyTrafficLabel, hashService.hypej, hashService.iqnru), hashSize);
			var binderKey = new rmvlw(cbdtl.DeriveSecret((epfek)earlySecret, azhqy.ResumptionBinderLabel, hashService.yptmb, hashService.iqnru), hashSize);

			// The server traffic secret and the resumption master secret stay default here.
			// CreateKeySchedule fills the server secret at the next stage, and tvigl fills the
			// resumption master secret.
			var secrets = new udiqn(earlySecret, clientEarlyTrafficSecret, default(lackc), binderKey, default(uohtg));
			// No keys are made at this stage: the encryptor and decryptor are tlfzp and the cipher
			// suite is default, and the handshake stage supplies all three.
			return new jflez(
				role,
				KeyScheduleType.EarlyData,
				rhmoy<qphye>.tlfzp,
				rhmoy<yguvg>.tlfzp,
				secrets,
				hashService.iqnru,
				default(StandardCipherSuite),
				sequenceState);
		}

		/// <summary>
		/// Adds the resumption master secret to an Application result. It is derived with hypej
		/// from that result's stage secret, which is the master secret stored by cnlku, and every
		/// other field, including the encryptor and decryptor, is copied unchanged.
		/// </summary>
		public vnjnr tvigl(vnjnr lastKeyScheduleResult, prtjh hashService)
		{
			CheckSchedulingParameters(lastKeyScheduleResult, hashService);

			if (lastKeyScheduleResult.gmxzy != KeyScheduleType.Application)
			{
				throw new ArgumentException(nameof(lastKeyScheduleResult));
			}

			udiqn lastSecrets = lastKeyScheduleResult.zbcdl;
			var resumptionMasterSecret = new uohtg(cbdtl.DeriveSecret((epfek)lastSecrets.epaub, azhqy.ResumptionMasterLabel, hashService.hypej, hashService.iqnru), hashService.crgkf);
			var secrets = new udiqn(lastSecrets.epaub, lastSecrets.fxoam, lastSecrets.avqzc, lastSecrets.jnddo, resumptionMasterSecret);

			return new jflez(
				lastKeyScheduleResult.saqmk,
				KeyScheduleType.Application,
				lastKeyScheduleResult.mknfh,
				lastKeyScheduleResult.derhq,
				secrets,
				lastKeyScheduleResult.lxehs,
				lastKeyScheduleResult.xuqrn,
				lastKeyScheduleResult.ssbmr);
		}

		/// <summary>
		/// Same derivation as pwynp, differing only in the HandshakeLimited type, which makes
		/// CreateKeySchedule hold one transform back until jyqge.
		/// </summary>
		public vnjnr sflal(vnjnr lastKeyScheduleResult, prtjh hashService, rhmoy<jkfqw> keyShare, Rebex.Net.NamedGroup? group, StandardCipherSuite cipherSuite)
		{
			return DeriveHandshakeSecretsCore(lastKeyScheduleResult, hashService, keyShare, group, cipherSuite, KeyScheduleType.HandshakeLimited);
		}

		public vnjnr pwynp(vnjnr lastKeyScheduleResult, prtjh hashService, rhmoy<jkfqw> keyShare, Rebex.Net.NamedGroup? group, StandardCipherSuite cipherSuite)
		{
			return DeriveHandshakeSecretsCore(lastKeyScheduleResult, hashService, keyShare, group, cipherSuite, KeyScheduleType.Handshake);
		}

		/// <summary>
		/// Combines a Handshake result and an Application result, both of role dkeav. The new
		/// result encrypts with the application encryptor but still decrypts with the handshake
		/// decryptor, keeps the handshake secrets, and stores appSecrets so that jtzyk can return
		/// it later.
		/// </summary>
		public vnjnr ihqxq(vnjnr handshakeSecrets, vnjnr appSecrets)
		{
			if (handshakeSecrets == null)
			{
				throw new ArgumentNullException(nameof(handshakeSecrets));
			}

			if (appSecrets == null)
			{
				throw new ArgumentNullException(nameof(appSecrets));
			}

			if (handshakeSecrets.gmxzy != KeyScheduleType.Handshake || handshakeSecrets.saqmk != ectur.dkeav)
			{
				throw new ArgumentException(nameof(handshakeSecrets));
			}

			if (appSecrets.gmxzy != KeyScheduleType.Application || appSecrets.saqmk != ectur.dkeav)
			{
				throw new ArgumentException(nameof(appSecrets));
			}

			// The application stage's tanjb is passed into the handshake sequence state as the
			// second rekzw argument, with the first and third left null.
			ulong? writeSequenceNumber = appSecrets.ssbmr.tanjb;
			var result = new jflez(
				handshakeSecrets.saqmk,
				KeyScheduleType.HandshakeWithAppSecretsEncryptor,
				appSecrets.mknfh,
				handshakeSecrets.derhq,
				rhmoy<qphye>.tlfzp,
				rhmoy<yguvg>.tlfzp,
				handshakeSecrets.zbcdl,
				handshakeSecrets.lxehs,
				handshakeSecrets.xuqrn,
				appSecrets,
				handshakeSecrets.ssbmr.rekzw(null, writeSequenceNumber, null));
			result.pjuuc();

			return result;
		}

		/// <summary>
		/// Promotes a HandshakeLimited result to a Handshake result by moving the held-back
		/// transform into the active slot: a client takes its encryptor from swobn and a server its
		/// decryptor from mtuio. A result that is already of type Handshake is returned as the same
		/// object.
		/// </summary>
		public vnjnr jyqge(vnjnr lastKeyScheduleResult)
		{
			if (lastKeyScheduleResult == null)
			{
				throw new ArgumentNullException(nameof(lastKeyScheduleResult));
			}

			if (lastKeyScheduleResult.gmxzy != KeyScheduleType.HandshakeLimited && lastKeyScheduleResult.gmxzy != KeyScheduleType.Handshake)
			{
				throw new ArgumentException(nameof(lastKeyScheduleResult));
			}

			if (lastKeyScheduleResult.gmxzy == KeyScheduleType.Handshake)
			{
				return lastKeyScheduleResult;
			}

			bool isClient = lastKeyScheduleResult.saqmk == ectur.lqnch;
			udiqn lastSecrets = lastKeyScheduleResult.zbcdl;

			// The binder key and the resumption master secret are dropped here as defaults, and
			// the sequence state is passed through hqcit.
			return new jflez(
				lastKeyScheduleResult.saqmk,
				KeyScheduleType.Handshake,
				isClient ? lastKeyScheduleResult.swobn : lastKeyScheduleResult.mknfh,
				isClient ? lastKeyScheduleResult.derhq : lastKeyScheduleResult.mtuio,
				new udiqn(lastSecrets.epaub, lastSecrets.fxoam, lastSecrets.avqzc, default(rmvlw), default(uohtg)),
				lastKeyScheduleResult.lxehs,
				lastKeyScheduleResult.xuqrn,
				lastKeyScheduleResult.ssbmr.hqcit());
		}

		/// <summary>
		/// Application stage: a salt derived from the previous stage secret, together with the
		/// ttkjq buffer, gives the master secret, and both application traffic secrets, keys and
		/// IVs follow from it. The cipher suite is taken from the previous result's xuqrn, so this
		/// stage must follow a handshake stage that set it; straight after qpxdm that value is the
		/// default.
		/// </summary>
		public vnjnr cnlku(vnjnr lastKeyScheduleResult, prtjh hashService)
		{
			CheckSchedulingParameters(lastKeyScheduleResult, hashService);

			qebve salt = DeriveSalt(lastKeyScheduleResult.zbcdl.epaub, hashService);
			var masterSecret = new ptioq(vxlma.kxaqp((twqcv<byte>)salt, new dxlvx(hashService.iqnru.ttkjq()), (int)hashService.crgkf, hashService.iqnru), hashService.crgkf);

			return DeriveTrafficSecrets(lastKeyScheduleResult, KeyScheduleType.Application, hashService, lastKeyScheduleResult.xuqrn, masterSecret, azhqy.ClientApplicationTrafficLabel, azhqy.ServerApplicationTrafficLabel);
		}

		/// <summary>
		/// Key update for both directions: each traffic secret is expanded again with
		/// TrafficUpdateLabel, and new keys, IVs and transforms are built from the results. The
		/// stage secret, cipher suite and hash stay the same, the type is always Application, and
		/// CreateKeySchedule resets the counters.
		/// </summary>
		public vnjnr uumhb(vnjnr lastKeyScheduleResult)
		{
			udiqn lastSecrets = lastKeyScheduleResult.zbcdl;
			yrcib clientTrafficSecret = Updateyrcib(lastSecrets.fxoam, lastKeyScheduleResult.lxehs);
			lackc serverTrafficSecret = Updatelackc(lastSecrets.avqzc, lastKeyScheduleResult.lxehs);

			return CreateKeySchedule(lastKeyScheduleResult, KeyScheduleType.Application, lastKeyScheduleResult.xuqrn, lastSecrets.epaub, clientTrafficSecret, serverTrafficSecret);
		}

		/// <summary>
		/// Renews only the sending side: the result takes updated's encryptor and client traffic
		/// secret, and the last result's decryptor and server traffic secret.
		/// </summary>
		public vnjnr jfcnk(vnjnr lastKeyScheduleResult)
		{
			vnjnr updated = uumhb(lastKeyScheduleResult);
			udiqn lastSecrets = lastKeyScheduleResult.zbcdl;

			// The sequence state comes from the last result through yuyht, not from updated, whose
			// counters CreateKeySchedule set to 0.
			vnjnr result = new jflez(
				updated.saqmk,
				updated.gmxzy,
				updated.mknfh,
				lastKeyScheduleResult.derhq,
				rhmoy<qphye>.tlfzp,
				rhmoy<yguvg>.tlfzp,
				new udiqn(lastSecrets.epaub, updated.zbcdl.fxoam, lastSecrets.avqzc, lastSecrets.jnddo, lastSecrets.qhnjv),
				lastKeyScheduleResult.lxehs,
				lastKeyScheduleResult.xuqrn,
				(vnjnr)null,
				lastKeyScheduleResult.ssbmr.yuyht());

			// These calls come after the new result is built, so it already holds the transforms
			// it took from each input.
			lastKeyScheduleResult.gkewk();
			updated.pjuuc();

			return result;
		}

		/// <summary>
		/// Counterpart of jfcnk: only the receiving direction gets new keys.
		/// </summary>
		public vnjnr uahro(vnjnr lastKeyScheduleResult)
		{
			vnjnr updated = uumhb(lastKeyScheduleResult);
			udiqn lastSecrets = lastKeyScheduleResult.zbcdl;

			// The encryptor and client traffic secret stay from the last result, while the
			// decryptor and server traffic secret come from updated; the sequence state passes
			// through dzvaw.
			vnjnr result = new jflez(
				updated.saqmk,
				updated.gmxzy,
				lastKeyScheduleResult.mknfh,
				updated.derhq,
				rhmoy<qphye>.tlfzp,
				rhmoy<yguvg>.tlfzp,
				new udiqn(lastSecrets.epaub, lastSecrets.fxoam, updated.zbcdl.avqzc, lastSecrets.jnddo, lastSecrets.qhnjv),
				lastKeyScheduleResult.lxehs,
				lastKeyScheduleResult.xuqrn,
				(vnjnr)null,
				lastKeyScheduleResult.ssbmr.dzvaw());

			// Same ownership move as in jfcnk, with the directions swapped.
			lastKeyScheduleResult.pjuuc();
			updated.gkewk();

			return result;
		}

		/// <summary>
		/// Extracts the application result that ihqxq stored inside
		/// the combined handshake result.
		/// </summary>
		public vnjnr jtzyk(vnjnr handshakeSecretsWithAppSecretsEncryptor)
		{
			if (handshakeSecretsWithAppSecretsEncryptor == null)
			{
				throw new ArgumentNullException(nameof(handshakeSecretsWithAppSecretsEncryptor));
			}

			if (handshakeSecretsWithAppSecretsEncryptor.gmxzy != KeyScheduleType.HandshakeWithAppSecretsEncryptor
				|| handshakeSecretsWithAppSecretsEncryptor.cbwrl.NoValue
				|| handshakeSecretsWithAppSecretsEncryptor.cbwrl.Value().gmxzy != KeyScheduleType.Application)
			{
				throw new ArgumentException(nameof(handshakeSecretsWithAppSecretsEncryptor));
			}

			return handshakeSecretsWithAppSecretsEncryptor.cbwrl.Value();
		}

		#endregion

		#region IDisposable members

		/// <summary>
		/// Only sets the flag, and a second call returns early; the two providers are not disposed
		/// here.
		/// </summary>
		public void Dispose()
		{
			if (_disposed)
			{
				return;
			}

			_disposed = true;
		}

		/// <summary>
		/// Because of the Conditional attribute, calls to this method are compiled only when DEBUG
		/// is defined; it reports a disposed instance through mvphh.vatvz.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG")]
		private void CheckDisposed()
		{
			if (_disposed)
			{
				mvphh.vatvz(GetType());
			}
		}

		#endregion

		#region Core
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private static yrcib Updateyrcib(yrcib secret, HashingAlgorithmId hashAlgorithmId)
		{
			koluc hashSize = hashAlgorithmId.ifgmo();
			return new yrcib(cbdtl.rnpsa(secret, azhqy.TrafficUpdateLabel, new pekls(twqcv<byte>.nmkwy), (int)hashSize, hashAlgorithmId), hashSize);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private static lackc Updatelackc(lackc secret, HashingAlgorithmId hashAlgorithmId)
		{
			koluc hashSize = hashAlgorithmId.ifgmo();
			return new lackc(cbdtl.rnpsa(secret, azhqy.TrafficUpdateLabel, new pekls(twqcv<byte>.nmkwy), (int)hashSize, hashAlgorithmId), hashSize);
		}

		private static void CheckSchedulingParameters(vnjnr lastKeyScheduleResult, prtjh hashService)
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

		/// <summary>
		/// Both traffic secrets are expanded from the same stage secret with hypej and differ only
		/// in label; CreateKeySchedule then stores that stage secret in the new result.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private vnjnr DeriveTrafficSecrets(vnjnr lastKeyScheduleResult, KeyScheduleType keyScheduleType, prtjh hashService, StandardCipherSuite cipherSuite, ptioq stageSecret, HkdfLabel clientTrafficLabel, HkdfLabel serverTrafficLabel)
		{
			koluc hashSize = hashService.crgkf;

			var clientTrafficSecret = new yrcib(cbdtl.DeriveSecret((epfek)stageSecret, clientTrafficLabel, hashService.hypej, hashService.iqnru), hashSize);
			var serverTrafficSecret = new lackc(cbdtl.DeriveSecret((epfek)stageSecret, serverTrafficLabel, hashService.hypej, hashService.iqnru), hashSize);

			return CreateKeySchedule(lastKeyScheduleResult, keyScheduleType, cipherSuite, stageSecret, clientTrafficSecret, serverTrafficSecret);
		}

		/// <summary>
		/// Turns two traffic secrets into keys, IVs and transforms for the cipher suite, then
		/// assembles the next result. Key length comes from keySpec.hbkjd and IV length from vumkc;
		/// for example, a suite with 16-byte keys and 12-byte IVs yields two 16-byte keys and two
		/// 12-byte IVs.
		/// </summary>
		private vnjnr CreateKeySchedule(vnjnr lastKeyScheduleResult, KeyScheduleType keyScheduleType, StandardCipherSuite cipherSuite, ptioq stageSecret, yrcib clientTrafficSecret, lackc serverTrafficSecret)
		{
			etggo keySpec = _handshakeTlsAeadTransformProvider.odpph(cipherSuite);
			// The hash is taken from the previous result rather than from a hashService, so the
			// algorithm fixed by qpxdm carries through every later stage.
			HashingAlgorithmId hashAlgorithmId = lastKeyScheduleResult.lxehs;
			jpzyn clientWriteKey = Derivejpzyn(clientTrafficSecret, keySpec, hashAlgorithmId);
			jamgf ivLength = _handshakeTlsAeadTransformProvider.vumkc(cipherSuite);
			etncd clientWriteIV = Deriveetncd(clientTrafficSecret, ivLength, hashAlgorithmId);
			nxawb serverWriteKey = Derivenxawb(serverTrafficSecret, keySpec, hashAlgorithmId);
			etncd serverWriteIV = Deriveetncd(serverTrafficSecret, ivLength, hashAlgorithmId);

			ectur role = lastKeyScheduleResult.saqmk;
			bool isClient = role == ectur.lqnch;

			// A client encrypts with the client key and decrypts with the server key, and a server
			// does the reverse; any role other than lqnch takes the server path.
			qphye encryptor = isClient
				? CreateClientEncryptor(_handshakeTlsAeadTransformProvider, cipherSuite, clientWriteKey, clientWriteIV)
				: CreateServerEncryptor(_handshakeTlsAeadTransformProvider, cipherSuite, serverWriteKey, serverWriteIV);
			yguvg decryptor = isClient
				? CreateServerDecryptor(_handshakeTlsAeadTransformProvider, cipherSuite, serverWriteKey, serverWriteIV)
				: CreateClientDecryptor(_handshakeTlsAeadTransformProvider, cipherSuite, clientWriteKey, clientWriteIV);

			// In HandshakeLimited, a client holds back its encryptor and a server its decryptor;
			// they sit in the pending slots until jyqge.
			bool deferEncryptor = isClient && keyScheduleType == KeyScheduleType.HandshakeLimited;
			bool deferDecryptor = !isClient && keyScheduleType == KeyScheduleType.HandshakeLimited;

			udiqn lastSecrets = lastKeyScheduleResult.zbcdl;

			// The binder key and the resumption master secret carry over from the last result, and
			// the first two rekzw arguments restart at 0.
			return new jflez(
				role,
				keyScheduleType,
				deferEncryptor ? rhmoy<qphye>.tlfzp : bwznh.auxjd(encryptor),
				deferDecryptor ? rhmoy<yguvg>.tlfzp : bwznh.auxjd(decryptor),
				deferEncryptor ? bwznh.auxjd(encryptor) : rhmoy<qphye>.tlfzp,
				deferDecryptor ? bwznh.auxjd(decryptor) : rhmoy<yguvg>.tlfzp,
				new udiqn(stageSecret, clientTrafficSecret, serverTrafficSecret, lastSecrets.jnddo, lastSecrets.qhnjv),
				hashAlgorithmId,
				cipherSuite,
				(vnjnr)null,
				lastKeyScheduleResult.ssbmr.rekzw(0ul, 0ul, null));
		}

		/// <summary>
		/// Each of the four factory helpers creates the transform from the key first and then
		/// applies the IV, with zzwjv for decryptors and kkjgw for encryptors; the one fcllx
		/// provider is passed as each factory type.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private static yguvg CreateServerDecryptor(ntscc factory, StandardCipherSuite cipherSuite, nxawb key, etncd iv)
		{
			yguvg result = factory.fvneb(cipherSuite, key);
			result.zzwjv(iv);
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private static yguvg CreateClientDecryptor(abssx factory, StandardCipherSuite cipherSuite, jpzyn key, etncd iv)
		{
			yguvg result = factory.rpicr(cipherSuite, key);
			result.zzwjv(iv);
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private static qphye CreateServerEncryptor(ersez factory, StandardCipherSuite cipherSuite, nxawb key, etncd iv)
		{
			qphye result = factory.dxkwr(cipherSuite, key);
			result.kkjgw(iv);
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private static qphye CreateClientEncryptor(qfapi factory, StandardCipherSuite cipherSuite, jpzyn key, etncd iv)
		{
			qphye result = factory.catmu(cipherSuite, key);
			result.kkjgw(iv);
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private static etncd Deriveetncd(lackc secret, jamgf ivLength, HashingAlgorithmId hashAlgorithmId)
		{
			return new etncd(ExpandIV(secret, hashAlgorithmId, ivLength), ivLength);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private static etncd Deriveetncd(yrcib secret, jamgf ivLength, HashingAlgorithmId hashAlgorithmId)
		{
			return new etncd(ExpandIV(secret, hashAlgorithmId, ivLength), ivLength);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private static nxawb Derivenxawb(lackc secret, etggo keySpec, HashingAlgorithmId hashAlgorithmId)
		{
			return new nxawb(ExpandKey(secret, hashAlgorithmId, keySpec), keySpec);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private jpzyn Derivejpzyn(yrcib secret, etggo keySpec, HashingAlgorithmId hashAlgorithmId)
		{
			return new jpzyn(ExpandKey(secret, hashAlgorithmId, keySpec), keySpec);
		}

		/// <summary>
		/// Expands the secret with IvLabel to ivLength bytes. ExpandKey does the same with KeyLabel
		/// and keySpec.hbkjd, so the key and IV from one secret differ only by label and length.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private static twqcv<byte> ExpandIV(qebve secret, HashingAlgorithmId hashAlgorithmId, jamgf ivLength)
		{
			return (twqcv<byte>)cbdtl.rnpsa(secret, azhqy.IvLabel, new pekls(twqcv<byte>.nmkwy), (int)ivLength, hashAlgorithmId);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private static twqcv<byte> ExpandKey(qebve secret, HashingAlgorithmId hashAlgorithmId, etggo keySpec)
		{
			return (twqcv<byte>)cbdtl.rnpsa(secret, azhqy.KeyLabel, new pekls(twqcv<byte>.nmkwy), keySpec.hbkjd, hashAlgorithmId);
		}

		/// <summary>
		/// Salt for the next extract, expanded from the previous stage secret with DerivedLabel and
		/// the yptmb hash input; it is used before both the handshake secret and the master secret.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private static qebve DeriveSalt(ptioq stageSecret, prtjh hashService)
		{
			return cbdtl.DeriveSecret((epfek)stageSecret, azhqy.DerivedLabel, hashService.yptmb, hashService.iqnru);
		}

		/// <summary>
		/// Extract step that uses the ttkjq buffer as input key, for a handshake stage given no key
		/// share.
		/// </summary>
		private static qebve ExtractWithoutKeyShare(prtjh hashService, qebve salt)
		{
			return vxlma.kxaqp((twqcv<byte>)salt, new dxlvx(hashService.iqnru.ttkjq()), (int)hashService.crgkf, hashService.iqnru);
		}

		/// <summary>
		/// Creates a key agreement for the share's group and thito, then has it derive from lnajr
		/// with HMAC keyed by the salt. The using block disposes the agreement object even when
		/// xmicx throws.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private qebve ExtractWithKeyShare(prtjh hashService, jkfqw keyShare, Rebex.Net.NamedGroup group, qebve salt)
		{
			using (cgpyr keyAgreement = _handshakeSecretDeriverProvider.ntcga(group, keyShare.thito))
			{
				return keyAgreement.xmicx(keyShare.lnajr, new KeyDerivationParameters
				{
					HashAlgorithm = hashService.iqnru,
					HmacKey = ((twqcv<byte>)salt).bavyf(),
					KeyDerivationFunction = KeyDerivationFunction_Hmac
				});
			}
		}

		/// <summary>
		/// Handshake stage shared by sflal and pwynp: the salt comes from the last result's stage
		/// secret, and the handshake secret from the key share or, without one, from the ttkjq
		/// buffer; the handshake traffic secrets follow.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		private vnjnr DeriveHandshakeSecretsCore(vnjnr lastKeyScheduleResult, prtjh hashService, rhmoy<jkfqw> keyShare, Rebex.Net.NamedGroup? group, StandardCipherSuite cipherSuite, KeyScheduleType keyScheduleType)
		{
			CheckSchedulingParameters(lastKeyScheduleResult, hashService);

			qebve salt = DeriveSalt(lastKeyScheduleResult.zbcdl.epaub, hashService);
			// With a key share, group must be set, because group.Value throws
			// InvalidOperationException when it is null.
			qebve handshakeSecretMaterial = keyShare.HasValue
				? ExtractWithKeyShare(hashService, keyShare.Value(), group.Value, salt)
				: ExtractWithoutKeyShare(hashService, salt);
			var handshakeSecret = new ptioq(handshakeSecretMaterial, hashService.crgkf);

			return DeriveTrafficSecrets(lastKeyScheduleResult, keyScheduleType, hashService, cipherSuite, handshakeSecret, azhqy.ClientHandshakeTrafficLabel, azhqy.ServerHandshakeTrafficLabel);
		}

		#endregion
	}
}
