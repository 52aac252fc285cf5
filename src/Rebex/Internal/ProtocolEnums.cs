/*
 * Maps TLS signature schemes, TLS handshake message types, SSH message numbers and ASN.1 tags to
 * their numeric protocol values. The ushort and byte underlying types match the two-byte and
 * one-byte fields these values take in TLS and SSH messages.
 */
namespace Rebex.Internal
{
	/// <summary>
	/// TLS signature schemes.
	/// </summary>
	internal enum TlsSignatureScheme : ushort
	{
		None = 0,
		/// <summary>
		/// Most values pack two bytes, hash first and signature second: 1025 is 0x0401 and 1537 is
		/// 0x0601. Ed25519 at 2055 is 0x0807 and does not follow that split.
		/// </summary>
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
		DsaSha1 = 514,
	}

	/// <summary>
	/// TLS handshake message types.
	/// </summary>
	internal enum TlsHandshakeType : byte
	{
		HelloRequest = 0,
		ClientHello = 1,
		ServerHello = 2,
		Certificate = 11,
		ServerKeyExchange = 12,
		CertificateRequest = 13,
		ServerHelloDone = 14,
		CertificateVerify = 15,
		ClientKeyExchange = 16,
		Finished = 20,
	}

	/// <summary>
	/// SSH message numbers.
	/// </summary>
	internal enum SshMessageType : byte
	{
		Disconnect = 1,
		Ignore = 2,
		Unimplemented = 3,
		Debug = 4,
		ServiceRequest = 5,
		ServiceAccept = 6,
		ExtInfo = 7,
		KexInit = 20,
		NewKeys = 21,
		/// <summary>
		/// Several names share a value, such as 30 for KexDhInit, KexDhGexRequestOld and
		/// KexEcdhInit, because each key exchange method reuses these numbers. ToString on such a
		/// value picks one of the names, and a switch cannot list two of them as separate cases.
		/// </summary>
		KexDhInit = 30,
		KexDhReply = 31,
		KexDhGexRequestOld = 30,
		KexDhGexGroup = 31,
		KexDhGexInit = 32,
		KexDhGexReply = 33,
		KexDhGexRequest = 34,
		KexEcdhInit = 30,
		KexEcdhReply = 31,
		UserAuthRequest = 50,
		UserAuthFailure = 51,
		UserAuthSuccess = 52,
		UserAuthBanner = 53,
		UserAuthPkOk = 60,
		UserAuthPasswordChangeRequest = 60,
		UserAuthInfoRequest = 60,
		UserAuthInfoResponse = 61,
		UserAuthGssapiResponse = 60,
		UserAuthGssapiToken = 61,
		UserAuthGssapiExchangeComplete = 63,
		UserAuthGssapiError = 64,
		UserAuthGssapiErrorToken = 65,
		UserAuthGssapiMic = 66,
		GlobalRequest = 80,
		RequestSuccess = 81,
		RequestFailure = 82,
		ChannelOpen = 90,
		ChannelOpenConfirmation = 91,
		ChannelOpenFailure = 92,
		ChannelWindowAdjust = 93,
		ChannelData = 94,
		ChannelExtendedData = 95,
		ChannelEof = 96,
		ChannelClose = 97,
		ChannelRequest = 98,
		ChannelSuccess = 99,
		ChannelFailure = 100,
	}

	/// <summary>
	/// ASN.1 tags.
	/// </summary>
	internal enum Asn1Tag : int
	{
		/// <summary>
		/// Class markers are negative, so they never equal a universal tag number; those are all
		/// positive here.
		/// </summary>
		Private = -4,
		Application = -3,
		ContextSpecific = -2,
		Any = -1,
		Boolean = 1,
		Integer = 2,
		BitString = 3,
		OctetString = 4,
		Null = 5,
		ObjectIdentifier = 6,
		Enumerated = 10,
		Sequence = 16,
		Set = 17,
		PrintableString = 19,
		T61String = 20,
		IA5String = 22,
		UtcTime = 23,
		GeneralizedTime = 24,
		GraphicString = 25,
		VisibleString = 26,
		GeneralString = 27,
		UniversalString = 28,
		BmpString = 30,
		Utf8String = 12,
	}
}
