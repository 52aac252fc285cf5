/*
 * Numeric vocabularies for connection state, TLS wire fields, Windows file errors and option
 * masks. Many values are set by external formats rather than chosen freely, so members must keep
 * their exact numbers, and byte or ushort underlying types match the width of the field they stand
 * for. Enums marked Flags combine by bitwise OR; the others hold one value at a time, though some
 * still use bit-shaped numbers.
 */
using System;

namespace lvxao {
	internal enum ConnectionSide : int
	{
		None = 0,
		Client = 1,
		Server = 2,
	}

	/// <summary>
	/// All = 31 is Signature|Validity|Usage|Revocation|Name (1+2+4+8+16), so a new check bit must
	/// also be added to All.
	/// </summary>
	[Flags]
	internal enum CertificateChecks : int
	{
		None = 0,
		Signature = 1,
		Validity = 2,
		Usage = 4,
		Revocation = 8,
		Name = 16,
		All = 31,
	}

	/// <summary>
	/// Not a Flags enum, yet Duplex = 3 equals Input|Output (1|2), so a bit test for Input also
	/// matches Duplex.
	/// </summary>
	internal enum ChannelKind : int
	{
		Input = 1,
		Output = 2,
		Duplex = 3,
	}

	[Flags]
	internal enum SessionFlags : int
	{
		None = 0,
		Resumed = 1,
		Renegotiated = 2,
		Closed = 4,
	}

	internal enum CompletionLevel : byte
	{
		None = 0,
		Partial = 1,
		Full = 2,
	}

	internal enum Direction : int
	{
		Inbound = 0,
		Outbound = 1,
	}

	/// <summary>
	/// Values are the TLS extension type code points sent in a 16-bit field, hence ushort; the
	/// numbers are not contiguous.
	/// </summary>
	internal enum ExtensionType : ushort
	{
		ServerName = 0,
		MaxFragmentLength = 1,
		StatusRequest = 5,
		SupportedGroups = 10,
		SignatureAlgorithms = 13,
		UseSrtp = 14,
		Heartbeat = 15,
		ApplicationLayerProtocolNegotiation = 16,
		SignedCertificateTimestamp = 18,
		ClientCertificateType = 19,
		ServerCertificateType = 20,
		Padding = 21,
		PreSharedKey = 41,
		EarlyData = 42,
		SupportedVersions = 43,
		Cookie = 44,
		PskKeyExchangeModes = 45,
		CertificateAuthorities = 47,
		OidFilters = 48,
		PostHandshakeAuth = 49,
		SignatureAlgorithmsCert = 50,
		KeyShare = 51,
	}

	internal enum ReuseMode : int
	{
		None = 0,
		Allow = 1,
		Require = 2,
	}

	internal enum LookupStage : int
	{
		NotStarted = 0,
		Resolving = 1,
		Connecting = 2,
		Connected = 3,
		Failed = 4,
	}

	internal enum Toggle : byte
	{
		Off = 0,
		On = 1,
	}

	/// <summary>
	/// Numbers match the Win32 system error codes of the same names, so they can be compared with
	/// raw error values from the OS.
	/// </summary>
	internal enum WindowsErrorCode : int
	{
		FileNotFound = 2,
		PathNotFound = 3,
		AccessDenied = 5,
		InvalidHandle = 6,
		NoMoreFiles = 18,
		Seek = 25,
		WriteFault = 29,
		ReadFault = 30,
		SharingViolation = 32,
		HandleDiskFull = 39,
		FileExists = 80,
		InvalidParameter = 87,
		OpenFailed = 110,
		DiskFull = 112,
		InvalidName = 123,
		DirectoryNotEmpty = 145,
		AlreadyExists = 183,
		FileNameTooLong = 206,
		InvalidDirectory = 267,
	}

	internal enum VerificationResult : int
	{
		Unknown = 0,
		Accepted = 1,
		Rejected = 2,
	}

	internal enum ReservedValue : byte
	{
		None = 0,
	}

	internal enum ProtocolRole : int
	{
		Primary = 1,
		Secondary = 2,
	}

	/// <summary>
	/// TLS alert description codes, carried as one byte in an alert.
	/// </summary>
	internal enum AlertDescriptionCode : byte
	{
		CloseNotify = 0,
		UnexpectedMessage = 10,
		BadRecordMac = 20,
		DecryptionFailed = 21,
		RecordOverflow = 22,
		DecompressionFailure = 30,
		HandshakeFailure = 40,
		NoCertificate = 41,
		BadCertificate = 42,
		UnsupportedCertificate = 43,
		CertificateRevoked = 44,
		CertificateExpired = 45,
		CertificateUnknown = 46,
		IllegalParameter = 47,
		UnknownCa = 48,
		AccessDenied = 49,
		DecodeError = 50,
		DecryptError = 51,
		ExportRestriction = 60,
		ProtocolVersion = 70,
		InsufficientSecurity = 71,
		InternalError = 80,
		UserCanceled = 90,
		NoRenegotiation = 100,
	}

	/// <summary>
	/// Every named non-zero value includes the Push bit: PushMore = 3 = Push|2 and PushFinal = 5 =
	/// Push|4, while bits 2 and 4 have no names of their own.
	/// </summary>
	[Flags]
	internal enum WriteFlags : int
	{
		None = 0,
		Push = 1,
		PushMore = 3,
		PushFinal = 5,
	}

	internal enum MessageCode : int
	{
		Hello = 1,
		HelloReply = 2,
		Request = 3,
		Response = 4,
		Data = 6,
		DataAck = 7,
		Close = 8,
		CloseAck = 9,
		Ping = 10,
		Pong = 11,
		Error = 14,
		Reset = 15,
		Update = 16,
	}

	internal enum EntryKind : byte
	{
		Start = 1,
		Middle = 3,
		End = 4,
	}

	/// <summary>
	/// Plain int holding TLS extension numbers listed out of numeric order; RenegotiationInfo 65281
	/// is 0xFF01, still within 16 bits.
	/// </summary>
	internal enum LegacyExtensionType : int
	{
		EllipticCurves = 10,
		EcPointFormats = 11,
		SignatureAlgorithms = 13,
		RenegotiationInfo = 65281,
		ApplicationLayerProtocolNegotiation = 16,
		ExtendedMasterSecret = 23,
		ServerName = 0,
	}

	/// <summary>
	/// Values are the 16-bit wire code points, e.g. RsaPkcs1Sha256 = 1025 = 0x0401,
	/// EcdsaSecp256r1Sha256 = 1027 = 0x0403, RsaPssRsaeSha256 = 2052 = 0x0804.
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
		RsaPssRsaeSha256 = 2052,
		RsaPssRsaeSha384 = 2053,
		RsaPssRsaeSha512 = 2054,
		Ed25519 = 2055,
		Ed448 = 2056,
		RsaPssPssSha256 = 2057,
		RsaPssPssSha384 = 2058,
		RsaPssPssSha512 = 2059,
		RsaPkcs1Sha1 = 513,
		EcdsaSha1 = 515,
	}

	internal enum Priority : int
	{
		Low = 0,
		Normal = 1,
		High = 2,
	}

	internal enum LifecycleState : int
	{
		Created = 0,
		Opening = 1,
		Open = 2,
		Closing = 3,
		Closed = 4,
		Faulted = 5,
	}

	internal enum CacheMode : int
	{
		Disabled = 0,
		ReadOnly = 1,
		ReadWrite = 2,
	}

	/// <summary>
	/// Each value is the two version bytes read as one number: Tls12 = 771 = 0x0303, major 3 and
	/// minor 3.
	/// </summary>
	internal enum WireProtocolVersion : ushort
	{
		None = 0,
		Tls10 = 769,
		Tls11 = 770,
		Tls12 = 771,
		Tls13 = 772,
	}

	internal enum PaddingMode : int
	{
		None = 0,
		Fixed = 2,
		Random = 3,
	}

	internal enum TimeoutKind : int
	{
		None = 0,
		Receive = 1,
		Send = 2,
	}

	internal enum ShutdownMode : int
	{
		None = 0,
		Graceful = 1,
		Abortive = 2,
	}

	internal enum ValidationMode : int
	{
		Default = 0,
		Strict = 1,
		Lenient = 2,
	}

	internal enum ResumptionKind : int
	{
		None = 0,
		SessionId = 1,
		Ticket = 2,
	}

	/// <summary>
	/// Numeric order is not the order steps happen in: EarlyData (15) through Waiting (18) come
	/// after Closed and Failed, so comparing steps by number does not measure handshake progress.
	/// </summary>
	internal enum HandshakeStep : int
	{
		Initial = 0,
		HelloSent = 1,
		HelloReceived = 2,
		ExtensionsReceived = 3,
		CertificateRequested = 4,
		CertificateReceived = 5,
		CertificateVerified = 6,
		FinishedReceived = 7,
		FinishedSent = 8,
		Connected = 9,
		KeyUpdating = 10,
		Renegotiating = 11,
		Closing = 12,
		Closed = 13,
		Failed = 14,
		EarlyData = 15,
		Resuming = 16,
		Retrying = 17,
		Waiting = 18,
		Disposed = 19,
	}

	internal enum RecordContentType : byte
	{
		None = 0,
		ChangeCipherSpec = 20,
		Alert = 21,
		Handshake = 22,
		ApplicationData = 23,
	}

	/// <summary>
	/// TLS supported-group code points; EllipticCurveId below shares 23 to 25 and 29 and adds the
	/// brainpool curves at 26 to 28.
	/// </summary>
	internal enum NamedGroup : ushort
	{
		None = 0,
		Secp256r1 = 23,
		Secp384r1 = 24,
		Secp521r1 = 25,
		X25519 = 29,
		X448 = 30,
		Ffdhe2048 = 256,
		Ffdhe3072 = 257,
		Ffdhe4096 = 258,
		Ffdhe6144 = 259,
		Ffdhe8192 = 260,
	}

	internal enum KeyUpdateState : int
	{
		None = 0,
		Requested = 1,
		Sent = 2,
		Completed = 3,
	}

	internal enum AddressPreference : int
	{
		IPv4 = 1,
		IPv6 = 2,
	}

	internal enum PipelineState : int
	{
		Idle = 0,
		Running = 1,
		Completed = 2,
	}

	internal enum EllipticCurveId : int
	{
		Secp256r1 = 23,
		Secp384r1 = 24,
		Secp521r1 = 25,
		BrainpoolP256r1 = 26,
		BrainpoolP384r1 = 27,
		BrainpoolP512r1 = 28,
		X25519 = 29,
	}

	internal enum AcceptMode : int
	{
		Reject = 0,
		Accept = 1,
	}

	/// <summary>
	/// Default = 111 = 1+2+4+8+32+64, which leaves out Delete (16).
	/// </summary>
	[Flags]
	internal enum OperationFlags : int
	{
		Connect = 1,
		Authenticate = 2,
		Transfer = 4,
		List = 8,
		Delete = 16,
		Rename = 32,
		Execute = 64,
		Default = 111,
	}

	/// <summary>
	/// Not marked Flags though members are powers of two; All = 2147483647 is int.MaxValue, every
	/// bit except the sign bit.
	/// </summary>
	internal enum FeatureSet : int
	{
		Basic = 1,
		Extended = 2,
		Secure = 4,
		Compressed = 8,
		Chunked = 16,
		Pipelined = 32,
		Cached = 64,
		Logged = 128,
		Traced = 256,
		Buffered = 512,
		Asynchronous = 1024,
		Synchronous = 2048,
		Streamed = 4096,
		Persistent = 8192,
		Resumable = 16384,
		Validated = 32768,
		Signed = 65536,
		Encrypted = 131072,
		GroupA = 15728816,
		GroupB = 251658296,
		All = 2147483647,
	}
}
