/*
 * Declares the shared contracts and codes for an SSH and TLS networking layer built on Rebex:
 * delegates, interfaces, enums, two plain structs and static classes of constants. No member here
 * has a body, so all behaviour belongs to whatever types implement these interfaces. Several enums
 * fix their numbers to TLS wire codes, while the rest rely on implicit numbering from 0. Because
 * of that, reordering or inserting members changes the stored values. Interfaces are linked only
 * through their signatures: ISshHashProvider hands out IKeyDerivation, and several connection
 * interfaces extend ISecureConnection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Rebex;
using Rebex.Net;
using Rebex.Net.Tls13;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;
using Rebex.Security.Authentication;
using Rebex.Security.Cryptography.Pkcs;

namespace zhboo
	{
	internal delegate bool SessionErrorHandler(csxzu log, int sessionObjectId, Exception error);
	/// <summary>
	/// Defines a method that calculates SSH hash.
	/// </summary>
	internal interface ISshHashProvider
		{

		/// <summary>
		/// ComputeHash and ComputeMac return finished results, while the Raw variants return
		/// objects instead. ComputeRawHash yields an IKeyDerivation whose Derive takes the same K
		/// and H plus session id, groupInvitation and keys arguments, so derivation can be carried
		/// out as a later, separate call.
		/// </summary>
		nakxx ComputeHash(byte[] K, peite H);

		rhkbq ComputeMac(byte[] key, peite message);

		IKeyDerivation ComputeRawHash(byte[] K, peite H);

		iewvt ComputeRawMac(byte[] key, peite message);
		}
	internal interface IKeyValidationResult
		{
		byte[] GetData();
		}
	internal static class ExtendedDataModes
		{
		/// <summary>
		/// Each constant casts an integer to the Rebex enum, which gives a compile-time constant
		/// usable in switch labels whether or not the enum itself names that number.
		/// </summary>
		public const SshChannelExtendedDataMode Separate = (SshChannelExtendedDataMode)2;
		public const SshChannelExtendedDataMode MergeIntoData = (SshChannelExtendedDataMode)42;
		}
	internal interface ICertificateStoreProvider : grtos, IDisposable
		{
		xxcse OpenCertificate(ipufu leftMostAttribute, bhrdj file);
		xxcse OpenCertificateWithPassword(ipufu leftMostAttribute, bhrdj file, gruea password);
		adbbb<xxcse> SavePackage(miygm<byte> certificatePackage);
		adbbb<xxcse> ImportPackage(miygm<byte> certificatePackage);
		}
	/// <summary>
	/// NegotiateWithGreetingAsync takes the same arguments as NegotiateAsync plus
	/// skipWelcomeMessage, and both report an int through Task&lt;int&gt;.
	/// </summary>
	internal interface ITlsServerConnection : ymbhx, ISecureConnection, recvt, IDisposable, cpvhu, rgmnw, knfge
		{
		System.Threading.Tasks.Task HandleMessageAsync(ojzod messageText);
		System.Threading.Tasks.Task HandleRecordAsync(lkmvx messageText);
		System.Threading.Tasks.Task AttachChannelAsync(IRecordChannel messageText);
		System.Threading.Tasks.Task<int> NegotiateAsync(pwkuu buffer, adbbb<bhrdj> keyExchangeAlgorithms, adbbb<bhrdj> hostKeyAlgorithms);
		System.Threading.Tasks.Task<int> NegotiateWithGreetingAsync(pwkuu buffer, adbbb<bhrdj> keyExchangeAlgorithms, adbbb<bhrdj> hostKeyAlgorithms, bool skipWelcomeMessage);
		System.Threading.Tasks.Task<oelzo> GetStateAsync();
		System.Threading.Tasks.Task SendIdentificationAsync(adbbb<bhrdj> serverIdAndComments);
		}
	/// <summary>
	/// Backed by byte, so each value fits one byte when stored or cast; the members take 0, 1 and 2
	/// in declaration order.
	/// </summary>
	internal enum ResponseWaitMode : byte
		{
		NoWait,
		AnySession,
		AnonymousSession
		}
	internal interface IChannelBindingSource
		{
		ChannelBinding GetBinding(powbe param);
		bool HasBinding(powbe parameters);
		ChannelBinding GetChannelBinding(ChannelBindingType bindingType);
		bool HasChannelBinding(ChannelBindingType bindingType);
		}
	/// <summary>
	/// ArraySegment is a struct, so the handler gets its own copy of offset and count but shares
	/// the underlying array with the caller.
	/// </summary>
	internal delegate int SegmentHandler<T0>(ArraySegment<T0> segment);
	internal interface IOpenSshKeyWriter : szqww
		{
		/// <summary>
		/// T is chosen at each call site, so an implementation must cope with whatever key type
		/// arrives; target is both passed in and returned, which lets calls be chained.
		/// </summary>
		czzjq WriteKey<T>(czzjq target, string alg, T key);
		}
	internal interface IRawDataSource
		{
		byte[] ToArray();
		void WriteTo(Stream stream);
		/// <summary>
		/// Index and Length are long, so a source may report more bytes than one array can hold,
		/// while ToArray still returns a single byte[] bounded by the runtime's maximum array
		/// length.
		/// </summary>
		byte GetByte(long index);
		long Length
			{
			get;
			}
		}
	internal enum HostKeyFailure
		{
		HostKeyNegotiation,
		UnsafeKey,
		Negotiation
		}
	internal interface ISequenceNumber
		{
		ulong SequenceNumber
			{
			get;
			}
		}
	internal interface IKeyExchangeResult
		{
		byte[] DeriveKey(byte[] p1, string p2, bool p3);
		byte[] GetSessionId();
		SshHostKeyAlgorithm HostKeyAlgorithm
			{
			get;
			}
		int KeySize
			{
			get;
			}
		Certificate HostCertificate
			{
			get;
			}
		SshFingerprint Fingerprint
			{
			get;
			}
		byte[] GetHostKey(string typeOrTemplateOrFormat);
		bool IsStrict
			{
			get;
			}
		}
	internal interface IAgentConnection : IDisposable
		{
		void Connect(SshAuthenticationAgentType agentType, int connectionTimeout);
		void Disconnect();
		int Send(miygm<byte> request);
		int Receive(miygm<byte> response);
		}
	/// <summary>
	/// The only member is Send, value 0, which is also default(ShutdownMode).
	/// </summary>
	internal enum ShutdownMode : byte
		{
		Send
		}
	/// <summary>
	/// Values are two-byte TLS SignatureScheme codes: 1025 is 0x0401, 1027 is 0x0403 and 2055 is
	/// 0x0807. The SHA-1 entries 513, 514 and 515 are 0x0201, 0x0202 and 0x0203, the TLS 1.2
	/// hash/signature pairs with hash byte 2. The ushort backing matches the 16-bit field.
	/// </summary>
	internal enum SignatureScheme : ushort
		{
		None = 0,
		RsaPkcs1Sha256 = 1025,
		RsaPkcs1Sha384 = 1281,
		RsaPkcs1Sha512 = 1537,
		EcdsaSecp256r1Sha256 = 1027,
		EcdsaSecp384r1Sha384 = 1283,
		EcdsaSecp521r1Sha512 = 1539,
		Ed25519 = 2055,
		Ed448 = 2056,
		RsaPkcs1Sha1 = 513,
		EcdsaSha1 = 515,
		DsaSha1 = 514
		}
	internal interface IKeyFormatter : IDisposable
		{
		bool Verify(yikip type, ijfvc template, miygm<byte> expected, HashingAlgorithmId hash);
		miygm<byte> Compute(yikip type, ijfvc format, HashingAlgorithmId hash);
		}
	internal enum PacketState
		{
		Ready,
		Receiving,
		PartiallyReceived,
		Complete
		}
	/// <summary>
	/// Values follow the TLS supported_groups registry: 23 to 25 are the NIST curves, 26 to 28 the
	/// Brainpool curves and 29 X25519. No underlying type is given, so the enum is int although the
	/// wire field is two bytes.
	/// </summary>
	internal enum NamedGroup
		{
		Secp256r1 = 23,
		Secp384r1 = 24,
		Secp521r1 = 25,
		BrainpoolP256r1 = 26,
		BrainpoolP384r1 = 27,
		BrainpoolP512r1 = 28,
		X25519 = 29
		}
	internal interface ISecureConnection : recvt, IDisposable, cpvhu
		{
		System.Threading.Tasks.Task<int> SendAsync(ArraySegment<byte> data);
		System.Threading.Tasks.Task ShutdownAsync();
		}
	/// <summary>
	/// Numbering starts at 1, so Enabled is 2, and default(CompatibilityMode), which is 0, matches
	/// neither member.
	/// </summary>
	internal enum CompatibilityMode : byte
		{
		Disabled = 1,
		Enabled
		}
	internal interface IOutgoingSequence : ISequenceNumber
		{
		ulong NextSequenceNumber();
		}
	/// <summary>
	/// Copying this struct copies the array references, not the arrays, so two copies share the
	/// same PublicKey, PrivateKey and Comment bytes. Comment is held as raw bytes, while KeyType is
	/// a string.
	/// </summary>
	internal struct OpenSshKeyData
		{
		public string KeyType;
		public byte[] PublicKey;
		public byte[] PrivateKey;
		public byte[] Comment;
		}
	/// <summary>
	/// Each method receives the TaskCompletionSource to act on, so one implementation can serve
	/// many sources. The Try forms return bool and the Set forms return nothing, the same split as
	/// TaskCompletionSource itself, whose SetX methods throw once the task has completed and whose
	/// TrySetX methods return false instead.
	/// </summary>
	internal interface ITaskCompletion<T0>
		{
		bool TrySetResult(T0 result, TaskCompletionSource<T0> changed);
		void SetResult(T0 result, TaskCompletionSource<T0> changed);
		bool TrySetExceptions(IEnumerable<Exception> errors, TaskCompletionSource<T0> changed);
		bool TrySetException(Exception error, TaskCompletionSource<T0> changed);
		void SetExceptions(IEnumerable<Exception> errors, TaskCompletionSource<T0> expired);
		void SetException(Exception error, TaskCompletionSource<T0> expired);
		bool TrySetCanceled(TaskCompletionSource<T0> initialized);
		void SetCanceled(TaskCompletionSource<T0> cancelled);
		}
	internal enum SendCompletion
		{
		Dispatched,
		Acknowledged,
		Written
		}
	internal enum RekeyState
		{
		Rekeying,
		Exchanging,
		Completed
		}
	internal interface IDigestSigner
		{
		AlgorithmIdentifier Algorithm
			{
			get;
			}
		byte[] Sign(byte[] payload);
		}
	internal enum CertificateNegotiationMode
		{
		Offered,
		PreferCertificates,
		SkipCertificates
		}
	internal interface IChannelInfo : oidja
		{
		ulong GetSequence();
		}
	internal interface ICertificateStore : IDisposable
		{
		stzby Find(pveob expectedFingerprint, adbbb<AsymmetricKeyAlgorithm> processQuestionAnswer);
		bool Contains(pveob fingerprint);
		}
	/// <summary>
	/// Selector and Projection have the same shape but are distinct delegate types. A method group
	/// converts to either one, but an instance of one is not assignable to the other.
	/// </summary>
	internal delegate T1 Selector<T0, T1>(T0 ta1);
	/// <summary>
	/// Certificates and HasCertificate are read-only, while Certificate is settable.
	/// </summary>
	internal interface ITlsSettings
		{
		adbbb<aejkf> AllowedGroups
			{
			get;
			set;
			}
		adbbb<TlsCipher> Ciphers
			{
			get;
			set;
			}
		sqfcm<xxcse> Certificates
			{
			get;
			}
		xxcse Certificate
			{
			get;
			set;
			}
		bool HasCertificate
			{
			get;
			}
		string ServerName
			{
			get;
			set;
			}
		miygm<byte> SessionData
			{
			get;
			set;
			}
		int Timeout
			{
			get;
			set;
			}
		/// <summary>
		/// Nullable, so null is a state distinct from every length, including 0.
		/// </summary>
		int? MaxFragmentLength
			{
			get;
			set;
			}
		bool IsValid();
		bool IsComplete();
		}
	/// <summary>
	/// Values 20 to 23 are the TLS record-layer content type bytes, matching the one-byte backing;
	/// None = 0 is none of those four.
	/// </summary>
	internal enum ContentType : byte
		{
		None = 0,
		ChangeCipherSpec = 20,
		Alert = 21,
		Handshake = 22,
		ApplicationData = 23
		}
	/// <summary>
	/// Members are numbered implicitly from 0, so Aes256CtrSha256 is 0, Aes256CtrSha512 is 3 and
	/// Unused2 is 19. Unused1 and Unused2 still occupy numbers, and removing one would renumber
	/// every later member.
	/// </summary>
	internal enum ProtocolStep
		{
		Aes256CtrSha256,
		Aes256CtrSha384,
		Unused1,
		Aes256CtrSha512,
		PasswordCredentials,
		PublicKeyCredentials,
		HostCredentials,
		NoneCredentials,
		NegotiationStarted,
		NegotiationFailed,
		KeyboardInteractive,
		Aes128CtrSha256,
		Aes128CtrSha384,
		Aes128CtrSha512,
		Aes128CbcSha1,
		Aes256CbcSha256,
		Aes256CbcSha512,
		Aes256CbcSha1Hkdf,
		Aes256GcmSha384Hkdf,
		Unused2
		}
	internal static class AlgorithmIds
		{
		public const SymmetricKeyAlgorithmId AesGcm = (SymmetricKeyAlgorithmId)7;
		}
	internal interface ITlsKeySchedule : IDisposable
		{
		/// <summary>
		/// The null default for certificateRequestContext is compiled into each caller, so changing
		/// it here does not affect already-compiled callers.
		/// </summary>
		bhrdj DeriveEarlySecret(CertificateNegotiationMode mode, hmjyn selectedCipherSuite, crkvk handshakes, abfuv certificateRequestContext = null);
		bhrdj DeriveHandshakeTrafficSecret(bhrdj handshakeTrafficSecret, crkvk handshakes);
		bhrdj DeriveApplicationTrafficSecret(bhrdj applicationTrafficSecret, crkvk handshakes);
		bhrdj DeriveResumptionSecret(bhrdj trafficSecret, crkvk handshakes, adbbb<dayjm> ticketNonce, pveob? applicationProtocol, StandardCipherSuite selectedCipherSuite);
		bhrdj DeriveTicketSecret(bhrdj resumptionMasterSecret, crkvk handshakes, adbbb<dayjm> ticketNonce, pveob? applicationProtocol, StandardCipherSuite selectedCipherSuite);
		bhrdj ExpandSecret(bhrdj secret, bhrdj keyMaterial);
		bhrdj DeriveClientKey(bhrdj trafficSecret);
		bhrdj DeriveClientIv(bhrdj trafficSecret);
		bhrdj DeriveServerKey(bhrdj trafficSecret);
		bhrdj DeriveServerIv(bhrdj trafficSecret);
		bhrdj UpdateTrafficSecret(bhrdj updatedTrafficSecret);
		}
	internal interface IPayloadDecryptor : IDisposable
		{
		int InputBlockSize
			{
			get;
			}
		void SetTag(byte[] authenticationTag);
		void VerifyTag(byte[] authenticationTag);
		int Decrypt(byte[] sourceBuffer, int sourceIndex, int sourceSize, byte[] destinationBuffer, int destinationIndex);
		}
	internal enum KeyNegotiationStart
		{
		Started,
		StartedByClient
		}
	internal interface IChannelFilter
		{
		bool Supports(gofqi channelType);
		byte[] Encode(byte[] buffer, gofqi channelType);
		byte[] Decode(byte[] buffer, gofqi channelType);
		}
	internal interface IClientHelloHandler
		{
		bool IsEnabled
			{
			get;
			}
		void OnClientHello(TlsClientHelloReceivedEventArgs e);
		onirr Settings
			{
			get;
			}
		}
	internal interface IMessageEncoder
		{
		miygm<byte> Encode(msikm format);
		}
	internal interface IPacketParser
		{
		void SetParser(jpaem algorithm, bool overwrite, int bufferSize);
		/// <summary>
		/// Chain returns an IPacketParser, so setup can be written as successive calls, whereas
		/// SetParser returns nothing; both take the same overwrite and bufferSize arguments.
		/// </summary>
		IPacketParser Chain(jpaem parser, bool overwrite, int bufferSize);
		void Write(byte[] buffer, int offset, int count);
		void Reset();
		void Attach(mxrhz stateMachine);
		}
	internal interface ISignatureVerifier
		{
		shsag<setsd> Verify(miygm<byte> signature, ContentType type, adbbb<xiyzx> keyAlgorithm, IChannelInfo packet);
		shsag<setsd> VerifyWithScheme(miygm<byte> signature, ContentType type, mjvhf rsaSignatureScheme, adbbb<xiyzx> keyAlgorithm, IChannelInfo packet);
		}
	/// <summary>
	/// Through IDeserializationCallback, implementers must provide OnDeserialization, which the
	/// formatter calls after the whole object graph has been deserialized.
	/// </summary>
	internal interface ICertificateHolder : System.Runtime.Serialization.IDeserializationCallback
		{
		hnxol Certificate
			{
			get;
			}
		void SetCertificate(hnxol certificate);
		void AddCertificate(hnxol certificate);
		}
	/// <summary>
	/// Implicit numbering: WaitingForServer is 0, Failed is 3, Closing is 11 and OpenPending is 15,
	/// so inserting a member shifts every later value.
	/// </summary>
	internal enum SessionState
		{
		WaitingForServer,
		KexInitReceived,
		Authorized,
		Failed,
		FirstRequest,
		AwaitingOpenConfirmation,
		AwaitingRequestSuccess,
		AwaitingChannelSuccess,
		DisablingCompatibility,
		NewGuardReceived,
		EatDataReceived,
		Closing,
		Closed,
		ChannelClosed,
		Error,
		OpenPending
		}
	/// <summary>
	/// Values are explicit and skip 1, so NeedMoreData is 2. Casting the integer 1 to PollState
	/// gives a value Enum.IsDefined reports as undefined.
	/// </summary>
	internal enum PollState
		{
		NotAvailable = 0,
		NeedMoreData = 2,
		Available = 3
		}
	/// <summary>
	/// SSH names.
	/// https://tools.ietf.org/html/rfc4253
	/// </summary>
	internal static class SshNames
		{
		public const string DhGroup1Sha1 = "diffie-hellman-group1-sha1";
		public const string DhGroup14Sha1 = "diffie-hellman-group14-sha1";
		public const string DhGroup14Sha256 = "diffie-hellman-group14-sha256";
		public const string DhGroup15Sha512 = "diffie-hellman-group15-sha512";
		public const string DhGroup16Sha512 = "diffie-hellman-group16-sha512";
		public const string DhGroup17Sha512 = "diffie-hellman-group17-sha512";
		public const string DhGroup18Sha512 = "diffie-hellman-group18-sha512";
		public const string DhGroupExchangeSha1 = "diffie-hellman-group-exchange-sha1";
		public const string DhGroupExchangeSha256 = "diffie-hellman-group-exchange-sha256";
		public const string EcdhNistP256 = "ecdh-sha2-nistp256";
		public const string EcdhNistP384 = "ecdh-sha2-nistp384";
		public const string EcdhNistP521 = "ecdh-sha2-nistp521";
		/// <summary>
		/// Curves without a nistp name are written with their object identifier, here 1.3.132.0.10,
		/// in place of the curve name.
		/// </summary>
		public const string EcdhSecp256k1 = "ecdh-sha2-1.3.132.0.10";
		public const string Curve25519LibSsh = "curve25519-sha256@libssh.org";
		public const string Curve25519 = "curve25519-sha256";
		public const string SshRsa = "ssh-rsa";
		public const string SshDss = "ssh-dss";
		public const string RsaSha2_256 = "rsa-sha2-256";
		public const string RsaSha2_512 = "rsa-sha2-512";
		public const string SshRsaSha256 = "ssh-rsa-sha256@ssh.com";
		public const string SshRsaSha384 = "ssh-rsa-sha384@ssh.com";
		public const string SshRsaSha512 = "ssh-rsa-sha512@ssh.com";
		public const string SshEd25519 = "ssh-ed25519";
		public const string EcdsaNistP256 = "ecdsa-sha2-nistp256";
		public const string EcdsaNistP384 = "ecdsa-sha2-nistp384";
		public const string EcdsaNistP521 = "ecdsa-sha2-nistp521";
		public const string EcdsaSecp256k1 = "ecdsa-sha2-1.3.132.0.10";
		public const string X509EcdsaNistP256 = "x509v3-ecdsa-sha2-nistp256";
		public const string X509EcdsaNistP384 = "x509v3-ecdsa-sha2-nistp384";
		public const string X509EcdsaNistP521 = "x509v3-ecdsa-sha2-nistp521";
		public const string X509Rsa2048Sha256 = "x509v3-rsa2048-sha256";
		public const string X509SignRsaSha256 = "x509v3-sign-rsa-sha256@ssh.com";
		public const string X509SignRsa = "x509v3-sign-rsa";
		public const string X509SignDss = "x509v3-sign-dss";
		public const string Aes256Gcm = "aes256-gcm@openssh.com";
		public const string Aes128Gcm = "aes128-gcm@openssh.com";
		public const string ChaCha20Poly1305 = "chacha20-poly1305@openssh.com";
		public const string Zlib = "zlib";
		public const string None = "none";
		/// <summary>
		/// ext-info-c and ext-info-s are not real algorithms. A side places one in its key exchange
		/// list to signal support for extension negotiation, and the kex-strict names are signalled
		/// the same way.
		/// </summary>
		public const string ExtInfoClient = "ext-info-c";
		public const string ExtInfoServer = "ext-info-s";
		public const string StrictKexClient = "kex-strict-c-v00@openssh.com";
		public const string StrictKexServer = "kex-strict-s-v00@openssh.com";
		}
	internal interface IKeyDerivation : IDisposable
		{
		int Derive(miygm<byte> K, miygm<byte> H, miygm<byte> sessionId, miygm<byte> groupInvitation, miygm<byte> keys);
		}
	internal interface IHkdf : IDisposable
		{
		tingf DeriveClientSecret(int bytes, csxzu log);
		tingf DeriveServerSecret(int bytes, csxzu log);
		tingf DeriveSecret(int bytes, dtkog specifier, csxzu log);
		tingf DeriveLabeledSecret(int bytes, dtkog label, csxzu log);
		tingf Expand(tingf context, ProtocolStep place);
		tingf ExpandWithSpecifier(tingf context, ProtocolStep place, dtkog specifier);
		}
	internal interface IPkcs1Converter
		{
		PrivateKeyInfo FromPkcs1(byte[] pkcs1PrivateKey);
		byte[] ToPkcs1(PrivateKeyInfo key);
		}
	/// <summary>
	/// Completion is a Task&lt;int&gt;, matching the int taken by Succeed and AddResult and
	/// returned by GetResult. Errors are offered both as IEnumerable&lt;Exception&gt; and as
	/// ErrorList.
	/// </summary>
	internal interface ITransmission
		{
		Task<int> Completion
			{
			get;
			}
		miygm<byte> Buffer
			{
			get;
			}
		long Position
			{
			get;
			}
		System.Threading.CancellationToken CancellationToken
			{
			get;
			}
		bool IsCompleted
			{
			get;
			}
		int Offset
			{
			get;
			}
		int Count
			{
			get;
			}
		jxusd Owner
			{
			get;
			}
		TimeSpan Timeout
			{
			get;
			}
		IEnumerable<Exception> Errors
			{
			get;
			}
		adbbb<Exception> ErrorList
			{
			get;
			}
		void Complete(phjro<Exception, int> resultSelector);
		void Fail(Exception error);
		void Succeed(int result);
		void Cancel();
		void AddError(Exception error);
		bool TryComplete();
		int AddResult(int result);
		int GetResult();
		void Reset();
		}
	internal interface IAsyncSecureConnection : ymbhx, ISecureConnection, recvt, IDisposable, cpvhu, rgmnw
		{
		hujdj<int> SendDataAsync(ArraySegment<byte> data);
		hujdj<int> SendUrgentAsync(ArraySegment<byte> data);
		}
	internal interface ICryptoFactory
		{
		feydi Create();
		feydi CreateFromPrivateKey(PrivateKeyInfo key);
		feydi CreateFromPublicKey(PublicKeyInfo keyInfo);
		}
	internal interface IRecordProtectionFactory : mtswe, IDisposable
		{
		fahtj CreateEncryptorWithIv(StandardCipherSuite cipherSuite, okbxa keyBytes, phghc ivBytes);
		fahtj CreateEncryptor(StandardCipherSuite cipherSuite, okbxa keyBytes);
		xiyzx CreateDecryptorWithIv(StandardCipherSuite cipherSuite, okbxa keyBytes, phghc ivBytes);
		xiyzx CreateDecryptor(StandardCipherSuite cipherSuite, okbxa keyBytes);
		}
	/// <summary>
	/// A default ChannelIds has all four ids at 0.
	/// </summary>
	internal struct ChannelIds
		{
		public int LocalIn;
		public int LocalOut;
		public int RemoteIn;
		public int RemoteOut;
		}
	/// <summary>
	/// Returns Task&lt;bool&gt;, so a check may complete asynchronously and callers must await it
	/// for the answer.
	/// </summary>
	internal delegate Task<bool> PasswordValidator(string username, string password);
	internal interface ITlsTransport : ymbhx, ISecureConnection, recvt, IDisposable, cpvhu, rgmnw, knfge
		{
		int Id
			{
			get;
			}
		ymbhx Inner
			{
			get;
			}
		System.Threading.Tasks.Task Completion
			{
			get;
			}
		/// <summary>
		/// Step is exposed as Task&lt;ProtocolStep&gt;, so the value is obtained by awaiting rather
		/// than read directly.
		/// </summary>
		System.Threading.Tasks.Task<ProtocolStep> Step
			{
			get;
			}
		System.Threading.Tasks.Task<shsag<TlsVersion>> NegotiateAsync(liajj keyExchangeAlgorithmNames);
		System.Threading.Tasks.Task CloseAsync();
		}
	internal interface IRecordChannel : hpylv
		{
		ngisu Reader
			{
			get;
			}
		byzrs<int> Buffer
			{
			get;
			}
		System.Threading.Tasks.Task FlushAsync();
		void Close();
		oelzo GetState();
		}
	internal interface IMessageParser
		{
		aaucc<TMessage> Parse<TMessage>(miygm<byte> data) where TMessage : msikm;
		aaucc<msikm> ParseMessage(miygm<byte> buffer);
		aaucc<msikm> ParseForExchange(miygm<byte> data, nszpc exchange);
		aaucc<msikm> ReadForExchange(mewtl binaryReader, nszpc exchange);
		aaucc<TMessage> ReadTyped<TMessage>(mewtl binaryReader, nszpc exchange) where TMessage : msikm;
		aaucc<msikm> ParseRaw(miygm<byte> bytes);
		aaucc<msikm> Read(mewtl binaryReader);
		msikm ReadMessage(mewtl binaryReader, nszpc exchange);
		}
	internal interface IBlockCipher
		{
		int BlockSize
			{
			get;
			}
		/// <summary>
		/// Neither block method takes a length; the number of bytes handled per call is given by
		/// BlockSize, counted from sourceIndex and destinationIndex.
		/// </summary>
		void EncryptBlock(byte[] source, int sourceIndex, byte[] destination, int destinationIndex);
		void DecryptBlock(byte[] source, int sourceIndex, byte[] destination, int destinationIndex);
		}
	internal interface ISignatureAlgorithmInfo
		{
		bool SupportsSigning
			{
			get;
			}
		}
	internal enum HybridMessageType
		{
		Unknown = 1,
		Invite,
		Cancel,
		Answer,
		User
		}
	internal delegate T1 Projection<T0, T1>(T0 ta1);
	internal interface IValidationSink
		{
		void SetIgnoreChainErrors(bool ignoreRemoteCertificateChainErrors);
		void SetStatus(fkcgl status);
		}
	internal static class SshOptionFlags
		{
		/// <summary>
		/// 2097152 is 1 &lt;&lt; 21 and 4194304 is 1 &lt;&lt; 22, so each constant is a single bit
		/// that can be OR-ed into an SshOptions value and tested with a bitwise AND.
		/// </summary>
		public const SshOptions ServerBugWorkarounds = (SshOptions)2097152;
		public const SshOptions SinglePacketWindowAdjust = (SshOptions)4194304;
		}
	internal enum ConnectionRoute
		{
		Direct = 1,
		Proxy
		}
	/// <summary>
	/// Encrypted is 3 (Ready | 2) and NewKey is 5 (Ready | 4), so a value carrying either also has
	/// the Ready bit. HasFlag(Ready) is true for both, and HasFlag(None) is true for every value.
	/// </summary>
	[Flags]
	internal enum OutgoingReadiness : int
		{
		None = 0,
		Ready = 1,
		Encrypted = 3,
		NewKey = 5
		}
	internal enum SendWaitMode
		{
		NoWait,
		Wait
		}
	}
