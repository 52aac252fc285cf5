/*
 * Declares the contracts and constants that a secure-transport layer builds on. They cover socket
 * access, an asynchronous secure channel, TLS 1.3 cipher and hash factories, AEAD ciphers, key
 * comparison and encoding, SSH host keys and channel binding. No method body appears here:
 * implementers supply the behaviour, and callers share only the enum values, constant strings and
 * the one plain struct declared below. TlsContentType and KeyUsageFlags mirror standard wire
 * encodings, so their numbers must stay as declared.
 */
using System;
namespace lvxao
{
	/// <summary>
	/// Exposes one connection at two levels, the library's ISocket and the framework's
	/// System.Net.Sockets.Socket, each wrapped in the same generic type.
	/// </summary>
	internal interface ISocketAccessor
	{
		lvxao.tmlay<Rebex.Net.ISocket> WrappedSocket { get; }
		lvxao.tmlay<System.Net.Sockets.Socket> RawSocket { get; }
	}
	internal interface IHandshakeRecord : lvxao.bxjju
	{
		lvxao.pjtni Content { get; }
		int Length { get; }
	}
	internal interface IAsyncSecureChannel : lvxao.peamu, lvxao.iaswf, lvxao.muuiv, System.IDisposable, nnryf, lvxao.pdfpb, lvxao.eolez
	{
		/// <summary>
		/// The signatures take the start, record and finish steps as separate calls, each returning
		/// a Task, so a caller can await one step before issuing the next.
		/// </summary>
		System.Threading.Tasks.Task StartAsync(lvxao.dskvt start);
		System.Threading.Tasks.Task ProcessRecordAsync(lvxao.IHandshakeRecord record);
		System.Threading.Tasks.Task FinishAsync(lvxao.btesw finish);
		System.Threading.Tasks.Task<int> ReceiveAsync(lvxao.fgvsh context, lvxao.tmlay<lvxao.urmox> first, lvxao.tmlay<lvxao.urmox> second);
		System.Threading.Tasks.Task<int> ReceiveAsync(lvxao.fgvsh context, lvxao.tmlay<lvxao.urmox> first, lvxao.tmlay<lvxao.urmox> second, bool peek);
		System.Threading.Tasks.Task<lvxao.ejirt> GetStateAsync();
		System.Threading.Tasks.Task SendAsync(lvxao.tmlay<lvxao.urmox> data);
	}
	/// <summary>
	/// The byte values 20 to 23 are the standard TLS record content-type codes, and the byte base
	/// type lets the header byte be cast straight in. A cast does not validate, so an unknown byte
	/// such as 24 yields an unnamed value that a switch must handle in its default branch.
	/// </summary>
	internal enum TlsContentType : byte
	{
		ChangeCipherSpec = 20,
		Alert = 21,
		Handshake = 22,
		ApplicationData = 23,
	}
	internal interface ISegmentPool : System.IDisposable
	{
		void Release(lvxao.ftqsx segment);
		lvxao.ftqsx Create(lvxao.vjwcd<byte> buffer);
	}
	/// <summary>
	/// This enum has no [Flags] attribute and its values skip 2 and 7 to 14. Code should compare
	/// against the declared members instead of assuming every integer from 0 to 15 has a name.
	/// </summary>
	internal enum ProtectionLevel : int
	{
		None = 0,
		Basic = 1,
		Standard = 3,
		Enhanced = 4,
		Strong = 5,
		Strict = 6,
		All = 15,
	}
	internal interface ITlsCipherFactory : nljzr, System.IDisposable
	{
		/// <summary>
		/// Each direction has two overloads, one taking only suite and keys and one adding a third
		/// parameters argument. Implementations must keep both pairs consistent.
		/// </summary>
		lvxao.xcodt CreateOutboundCipher(Rebex.Net.Tls13.StandardCipherSuite cipherSuite, lvxao.gcivd keys, lvxao.ljhjb parameters);
		lvxao.pxycn CreateInboundCipher(Rebex.Net.Tls13.StandardCipherSuite cipherSuite, lvxao.gcivd keys);
		lvxao.pxycn CreateInboundCipher(Rebex.Net.Tls13.StandardCipherSuite cipherSuite, lvxao.gcivd keys, lvxao.ljhjb parameters);
		lvxao.xcodt CreateOutboundCipher(Rebex.Net.Tls13.StandardCipherSuite cipherSuite, lvxao.gcivd keys);
	}
	internal enum ConnectionRole : int
	{
		Unspecified = 0,
		Client = 1,
		Server = 2,
	}
	internal interface IKeyComparer
	{
		bool AreEquivalent(lvxao.hrypz first, lvxao.hrypz second, lvxao.aeapb options);
		bool AreEqual(lvxao.iohnw first, lvxao.iohnw second, lvxao.aeapb options);
		bool AreCompatible(lvxao.iohnw first, lvxao.iohnw second, lvxao.nozls options);
	}
	internal enum NegotiationStage : int
	{
		Initial = 0,
		Started = 1,
		Negotiated = 2,
		Completed = 3,
	}
	internal interface IPublicKeyEncoder
	{
		Rebex.Security.Cryptography.Pkcs.PublicKeyInfo Decode(byte[] data);
		byte[] Encode(Rebex.Security.Cryptography.Pkcs.PublicKeyInfo publicKey);
	}
	internal enum VerificationResult : int
	{
		Unknown = 0,
		Accepted = 1,
		Rejected = 2,
	}
	internal interface IChannelBindingSource
	{
		Rebex.Security.Authentication.ChannelBinding GetBinding(lvxao.ogfwm kind);
		bool HasBinding(lvxao.ogfwm kind);
		/// <summary>
		/// Bindings can be queried by this assembly's own kind type or by the library's
		/// ChannelBindingType. Each lookup comes with a matching Has method for checking before
		/// fetching.
		/// </summary>
		Rebex.Security.Authentication.ChannelBinding GetChannelBinding(Rebex.Security.Authentication.ChannelBindingType bindingType);
		bool HasChannelBinding(Rebex.Security.Authentication.ChannelBindingType bindingType);
	}
	internal interface ISocketChannel
	{
		int Timeout { get; set; }
		/// <summary>
		/// The wait is given in microseconds, the same unit System.Net.Sockets.Socket.Poll uses.
		/// For example, 1000000 means one second.
		/// </summary>
		bool Poll(int microSeconds);
		int Receive(byte[] buffer, int offset, int count);
		int Send(byte[] buffer, int offset, int count);
		void Close();
	}
	internal static class FragmentLimits
	{
		internal const int LowerBound = 15;
		internal const int UpperBound = 16;
	}
	/// <summary>
	/// A mutable struct with public fields. Copying it copies the three array references, not the
	/// arrays, so a change to Primary's contents through one copy is seen through every other copy.
	/// </summary>
	internal struct KeyMaterialEntry
	{
		public string Label;
		public byte[] Primary;
		public byte[] Secondary;
		public byte[] Tertiary;
	}
	internal interface IKeyedAeadCipher : lvxao.IAeadCipher, lvxao.emydv, System.IDisposable
	{
		void SetKey(lvxao.qbedh key);
	}
	internal interface IAsyncQueue<T0> : System.IDisposable
	{
		void Add(T0 item);
		System.Threading.Tasks.Task AddAsync(T0 item);
		/// <summary>
		/// Taking supports cancellation through the token, while adding has both a synchronous and
		/// an awaitable form. ToArray returns a plain array of the items.
		/// </summary>
		System.Threading.Tasks.Task<T0> TakeAsync(System.Threading.CancellationToken cancellationToken);
		T0[] ToArray();
	}
	internal enum ShutdownState : int
	{
		Open = 0,
		Closing = 1,
		Closed = 2,
		Aborted = 3,
	}
	internal interface IAeadCipher : lvxao.emydv, System.IDisposable
	{
		/// <summary>
		/// The nonce, input, output, tag and associated data each arrive as separate byte views,
		/// and the result is an int.
		/// </summary>
		int Process(lvxao.vjwcd<byte> nonce, lvxao.vjwcd<byte> input, lvxao.vjwcd<byte> output, lvxao.vjwcd<byte> tag, lvxao.vjwcd<byte> associatedData);
		void Initialize(lvxao.fnuwo parameters);
	}
	internal enum SessionResumption : int
	{
		None = 0,
		Ticket = 1,
		SessionId = 2,
	}
	internal interface IHashAlgorithmProvider : System.IDisposable
	{
		/// <summary>
		/// Hash objects can be obtained by TLS 1.3 cipher suite or by the library's hashing
		/// algorithm id. GetHashAlgorithm maps a suite to the id, linking the two paths.
		/// </summary>
		lvxao.sfryd CreateForCipherSuite(Rebex.Net.Tls13.StandardCipherSuite cipherSuite);
		lvxao.sfryd CreateForAlgorithm(Rebex.Security.Cryptography.HashingAlgorithmId algorithm);
		bool IsSupported(Rebex.Net.Tls13.StandardCipherSuite cipherSuite);
		Rebex.Security.Cryptography.HashingAlgorithm CreateHashingAlgorithm(Rebex.Security.Cryptography.HashingAlgorithmId algorithm);
		Rebex.Security.Cryptography.HashingAlgorithmId GetHashAlgorithm(Rebex.Net.Tls13.StandardCipherSuite cipherSuite);
	}
	internal interface ISshHostKey
	{
		byte[] SignData(byte[] data, string algorithm, bool useCertificate);
		byte[] GetPublicKey();
		Rebex.Net.SshHostKeyAlgorithm KeyAlgorithm { get; }
		int KeySize { get; }
		Rebex.Security.Certificates.Certificate Certificate { get; }
		Rebex.Net.SshFingerprint Fingerprint { get; }
		byte[] ExportPublicKey(string format);
		bool HasPrivateKey { get; }
	}
	internal interface IIdentified : lvxao.syeqj
	{
		ulong GetIdentifier();
	}
	/// <summary>
	/// Because this enum has [Flags] and None is 0, test it with (options &amp; KeepOpen) != 0
	/// rather than equality, so that any future bits do not break the check.
	/// </summary>
	[System.Flags]
	internal enum ChannelOptions : int
	{
		None = 0,
		KeepOpen = 1,
	}
	/// <summary>
	/// There is no member for 0, so an unassigned field of this type, default(RecordDirection),
	/// holds a value that matches neither Inbound nor Outbound.
	/// </summary>
	internal enum RecordDirection : byte
	{
		Inbound = 1,
		Outbound = 2,
	}
	/// <summary>
	/// Dotted-decimal OID strings kept as constants. Matching against them is ordinal string
	/// comparison, so "1.3.14.3.2.26" and a padded or differently formatted form will not match.
	/// </summary>
	internal static class ObjectIdentifiers
	{
		public const string TripleDesCbc = "1.2.840.113549.3.7";
		public const string DesCbc = "1.3.14.3.2.7";
		public const string Rc2Cbc = "1.2.840.113549.3.2";
		public const string Rc4 = "1.2.840.113549.3.4";
		public const string Dsa = "1.2.840.10040.4.1";
		public const string DsaWithSha1 = "1.2.840.10040.4.3";
		public const string Md4 = "1.2.840.113549.2.4";
		public const string Md5 = "1.2.840.113549.2.5";
		public const string Sha1 = "1.3.14.3.2.26";
		public const string HmacSha1 = "1.2.840.113549.2.7";
		public const string HmacSha224 = "1.2.840.113549.2.8";
		public const string HmacSha256 = "1.2.840.113549.2.9";
		public const string HmacSha384 = "1.2.840.113549.2.10";
		public const string HmacSha512 = "1.2.840.113549.2.11";
		public const string Sha224 = "2.16.840.1.101.3.4.2.4";
		public const string Sha256 = "2.16.840.1.101.3.4.2.1";
		public const string Sha384 = "2.16.840.1.101.3.4.2.2";
		public const string Sha512 = "2.16.840.1.101.3.4.2.3";
		public const string PrivateAlgorithm42 = "1.3.6.1.4.1.51682.42.1";
		public const string PrivateAlgorithm84First = "1.3.6.1.4.1.51682.84.1";
		public const string PrivateAlgorithm84Second = "1.3.6.1.4.1.51682.84.2";
		public const string RsaEncryption = "1.2.840.113549.1.1.1";
		public const string Md2WithRsa = "1.2.840.113549.1.1.2";
		public const string Md4WithRsa = "1.2.840.113549.1.1.3";
		public const string Md5WithRsa = "1.2.840.113549.1.1.4";
		public const string Sha1WithRsa = "1.2.840.113549.1.1.5";
		public const string RsaPss = "1.2.840.113549.1.1.10";
		public const string RsaOaep = "1.2.840.113549.1.1.7";
		public const string Sha256WithRsa = "1.2.840.113549.1.1.11";
		public const string Sha384WithRsa = "1.2.840.113549.1.1.12";
		public const string Sha512WithRsa = "1.2.840.113549.1.1.13";
		public const string Sha224WithRsa = "1.2.840.113549.1.1.14";
		public const string Ed25519Legacy = "1.3.6.1.4.1.11591.15.1";
		public const string X25519 = "1.3.101.110";
		public const string Ed25519 = "1.3.101.112";
		public const string EcdsaWithSha1 = "1.2.840.10045.4.1";
		public const string EcdsaWithSha224 = "1.2.840.10045.4.3.1";
		public const string EcdsaWithSha256 = "1.2.840.10045.4.3.2";
		public const string EcdsaWithSha384 = "1.2.840.10045.4.3.3";
		public const string EcdsaWithSha512 = "1.2.840.10045.4.3.4";
		public const string EcPublicKey = "1.2.840.10045.2.1";
		public const string Aes128Cbc = "2.16.840.1.101.3.4.1.2";
		public const string Aes192Cbc = "2.16.840.1.101.3.4.1.22";
		public const string Aes256Cbc = "2.16.840.1.101.3.4.1.42";
		public const string Aes128Gcm = "2.16.840.1.101.3.4.1.6";
		public const string Aes192Gcm = "2.16.840.1.101.3.4.1.26";
		public const string Aes256Gcm = "2.16.840.1.101.3.4.1.46";
		public const string ChaCha20Poly1305 = "1.2.840.113549.1.9.16.3.18";
		public const string BotanCipher3 = "1.3.6.1.4.1.25258.3.3";
		public const string BotanCipher2Mode5 = "1.3.6.1.4.1.25258.3.2.5";
		public const string BotanCipher102 = "1.3.6.1.4.1.25258.3.102";
		public const string BlowfishEcb = "1.3.6.1.4.1.3029.1.1.1";
		public const string BlowfishCbc = "1.3.6.1.4.1.3029.1.1.2";
		public const string BlowfishCfb = "1.3.6.1.4.1.3029.1.1.3";
		public const string BlowfishOfb = "1.3.6.1.4.1.3029.1.1.4";
		/// <summary>
		/// Secp256r1, Secp384r1 and Secp521r1 hold the same strings as NistP256, NistP384 and
		/// NistP521. A reverse lookup from OID to member name cannot tell the paired members apart,
		/// and a switch over these constants cannot list both members of a pair.
		/// </summary>
		public const string Secp256r1 = "1.2.840.10045.3.1.7";
		public const string Secp384r1 = "1.3.132.0.34";
		public const string Secp521r1 = "1.3.132.0.35";
		public const string BrainpoolP256r1 = "1.3.36.3.3.2.8.1.1.7";
		public const string BrainpoolP384r1 = "1.3.36.3.3.2.8.1.1.11";
		public const string BrainpoolP512r1 = "1.3.36.3.3.2.8.1.1.13";
		public const string Secp256k1 = "1.3.132.0.10";
		public const string NistP256 = "1.2.840.10045.3.1.7";
		public const string NistP384 = "1.3.132.0.34";
		public const string NistP521 = "1.3.132.0.35";
		public const string Mgf1 = "1.2.840.113549.1.1.8";
		public const string PSpecified = "1.2.840.113549.1.1.9";
		public const string ContentType = "1.2.840.113549.1.9.3";
		public const string TimeStampTokenInfo = "1.2.840.113549.1.9.16.1.4";
		public const string PbeWithMd5AndDesCbc = "1.2.840.113549.1.5.3";
		public const string PbeWithMd5AndRc2Cbc = "1.2.840.113549.1.5.6";
		public const string PbeWithSha1AndDesCbc = "1.2.840.113549.1.5.10";
		public const string PbeWithSha1AndRc2Cbc = "1.2.840.113549.1.5.11";
		public const string PbeWithShaAnd128BitRc4 = "1.2.840.113549.1.12.1.1";
		public const string PbeWithShaAnd40BitRc4 = "1.2.840.113549.1.12.1.2";
		public const string PbeWithShaAnd128BitRc2Cbc = "1.2.840.113549.1.12.1.5";
		public const string PbeWithShaAnd40BitRc2Cbc = "1.2.840.113549.1.12.1.6";
		public const string PbeWithShaAnd3KeyTripleDesCbc = "1.2.840.113549.1.12.1.3";
		public const string PbeWithShaAnd2KeyTripleDesCbc = "1.2.840.113549.1.12.1.4";
		public const string ExtendedKeyUsage = "2.5.29.37";
	}
	/// <summary>
	/// Bit values follow the X.509 KeyUsage bit string read as big-endian bytes, with
	/// digitalSignature as the top bit of the first byte. For example, DigitalSignature |
	/// KeyEncipherment is 128 + 32 = 160, or 0xA0.
	/// </summary>
	[System.Flags]
	internal enum KeyUsageFlags : int
	{
		DigitalSignature = 128,
		NonRepudiation = 64,
		KeyEncipherment = 32,
		DataEncipherment = 16,
		KeyAgreement = 8,
		KeyCertSign = 4,
		CrlSign = 2,
		EncipherOnly = 1,
		/// <summary>
		/// DecipherOnly is bit nine of the standard string, so it falls into the second byte as its
		/// top bit: 0x8000, or 32768. A single-byte mask therefore loses it.
		/// </summary>
		DecipherOnly = 32768,
	}
	internal enum OperationStatus : int
	{
		/// <summary>
		/// Failed is negative and there is no 4, so code must not treat the values as a contiguous
		/// 0-based range or use them as array indices.
		/// </summary>
		Failed = -1,
		Idle = 0,
		Pending = 1,
		Running = 2,
		Completed = 3,
		Cancelled = 5,
		TimedOut = 6,
	}
	/// <summary>
	/// The values rise with severity, so comparisons such as severity &gt;= Error work. Critical at
	/// 6 and Fatal at 7 both rank above Error at 4.
	/// </summary>
	internal enum ValidationSeverity : int
	{
		None = 0,
		Notice = 1,
		Warning = 2,
		Error = 4,
		Critical = 6,
		Fatal = 7,
	}
	/// <summary>
	/// There is no zero member, so default(ComparisonOutcome) is 0, which is neither Undefined,
	/// Lower nor Higher.
	/// </summary>
	internal enum ComparisonOutcome : int
	{
		Undefined = -1,
		Lower = 1,
		Higher = 2,
	}
	internal enum PaddingScheme : int
	{
		Default = 0,
		Primary = 1,
		Secondary = 2,
	}
	/// <summary>
	/// The delegate has the same shape as System.Converter&lt;TInput, TOutput&gt;. The two types
	/// are still distinct, so a method group can be assigned to either, but an instance of one
	/// cannot be passed where the other is expected.
	/// </summary>
	internal delegate T1 Conversion<T0, T1>(T0 input);
}
