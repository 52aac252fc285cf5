/*
 * Checks, names and parses TLS 1.3 enumeration values: ten EnsureDefined overloads throw
 * TlsFormatException for a value outside an accepted set, and four IsDefined overloads give the
 * same answer as a bool. The GetDescription overloads turn a value into display text. Values they
 * don't know fall back to "Unknown" or to a hex string built by FormatHexValue. GetNamedGroup,
 * GetPskKeyExchangeModeFromName and GetSignatureSchemeFromName go the other way, from a
 * case-insensitive name to a value. The class has no fields, so each call depends only on its
 * argument and calls can come in any order.
 */
using System;
using Rebex;
using Rebex.Net;
using Rebex.Net.Tls13;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;
namespace Rebex.Net.Tls13
{
	/// <summary>
	/// Stateless holder of the lookup tables; adding a member to one of the enums means updating
	/// the matching check, description and parser here by hand, since nothing ties them together.
	/// </summary>
	internal static class FunctionsUtils
	{
		/// <summary>
		/// Passes size 0, which falls to the default arm of the two-argument overload and so pads
		/// to four hex digits; for example 3 becomes "0x0003".
		/// </summary>
		private static string FormatHexValue(int value)
		{
			return FormatHexValue(value, 0);
		}

		/// <summary>
		/// size is a byte count, and each byte becomes two hex digits (1 gives X2, 4 gives X8); any
		/// other size, including 0, uses four digits. The width is only a minimum, so nothing is
		/// cut off: value 0x12345 with size 2 still prints as "0x12345".
		/// </summary>
		private static string FormatHexValue(int value, int size)
		{
			return size switch
			{
				1 => string.Format("0x{0:X2}", value), 
				2 => string.Format("0x{0:X4}", value), 
				3 => string.Format("0x{0:X6}", value), 
				4 => string.Format("0x{0:X8}", value), 
				_ => string.Format("0x{0:X4}", value), 
			};
		}

		/// <summary>
		/// Rejects any group outside the ten listed, throwing TlsFormatException with the raw value
		/// in hex, so a received value can be checked before it is used. This list includes x448,
		/// which the key-exchange mapping of ryxku.utrxn does not cover.
		/// </summary>
		public static void EnsureDefined(NamedGroup value)
		{
			switch (value)
			{
			case NamedGroup.secp256r1:
			case NamedGroup.secp384r1:
			case NamedGroup.secp521r1:
			case NamedGroup.x25519:
			case NamedGroup.x448:
			case NamedGroup.ffdhe2048:
			case NamedGroup.ffdhe3072:
			case NamedGroup.ffdhe4096:
			case NamedGroup.ffdhe6144:
			case NamedGroup.ffdhe8192:
				break;
			default:
				// Formatting an enum with "X" prints its underlying number in hex, padded to two
				// digits per byte of the enum's underlying type, so this message can differ in
				// width from FormatHexValue output for the same number.
				throw new TlsFormatException($"The value is not defined (0x{value:X}).");
			}
		}

		/// <summary>
		/// Matching is case-insensitive through ToLowerInvariant, so "X25519" and "x25519" both
		/// give NamedGroup.x25519. Null, empty and unrecognised names all return NamedGroup.None,
		/// so a caller cannot tell a missing name from a misspelt one. Only the ten names that
		/// EnsureDefined(NamedGroup) accepts are recognised. The brainpool names that
		/// GetDescription(NamedGroup) can produce come back as None.
		/// </summary>
		public static NamedGroup GetNamedGroup(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return NamedGroup.None;
			}
			switch (name.ToLowerInvariant())
			{
			case "secp256r1":
				return NamedGroup.secp256r1;
			case "secp384r1":
				return NamedGroup.secp384r1;
			case "secp521r1":
				return NamedGroup.secp521r1;
			case "x25519":
				return NamedGroup.x25519;
			case "x448":
				return NamedGroup.x448;
			case "ffdhe2048":
				return NamedGroup.ffdhe2048;
			case "ffdhe3072":
				return NamedGroup.ffdhe3072;
			case "ffdhe4096":
				return NamedGroup.ffdhe4096;
			case "ffdhe6144":
				return NamedGroup.ffdhe6144;
			case "ffdhe8192":
				return NamedGroup.ffdhe8192;
			default:
				return NamedGroup.None;
			}
		}

		/// <summary>
		/// Accepts exactly the 27 alert descriptions listed, which are the same ones GetDescription
		/// names. Any other received code throws TlsFormatException, so it is never carried further
		/// as an enum value.
		/// </summary>
		public static void EnsureDefined(AlertProtocol.AlertDescription value)
		{
			switch (value)
			{
			case AlertProtocol.AlertDescription.CloseNotify:
			case AlertProtocol.AlertDescription.Unexpected_Message:
			case AlertProtocol.AlertDescription.BadRecordMac:
			case AlertProtocol.AlertDescription.RecordOverflow:
			case AlertProtocol.AlertDescription.HandshakeFailure:
			case AlertProtocol.AlertDescription.BadCertificate:
			case AlertProtocol.AlertDescription.UnsupportedCertificate:
			case AlertProtocol.AlertDescription.CertificateRevoked:
			case AlertProtocol.AlertDescription.CertificateExpired:
			case AlertProtocol.AlertDescription.CertificateUnknown:
			case AlertProtocol.AlertDescription.IllegalParameter:
			case AlertProtocol.AlertDescription.UnknownCa:
			case AlertProtocol.AlertDescription.AccessDenied:
			case AlertProtocol.AlertDescription.DecodeError:
			case AlertProtocol.AlertDescription.DecryptError:
			case AlertProtocol.AlertDescription.ProtocolVersion:
			case AlertProtocol.AlertDescription.InsufficientSecurity:
			case AlertProtocol.AlertDescription.InternalError:
			case AlertProtocol.AlertDescription.InappropriateFallback:
			case AlertProtocol.AlertDescription.UserCanceled:
			case AlertProtocol.AlertDescription.MissingExtension:
			case AlertProtocol.AlertDescription.UnsupportedExtension:
			case AlertProtocol.AlertDescription.UnrecognizedName:
			case AlertProtocol.AlertDescription.BadCertificateStatusResponse:
			case AlertProtocol.AlertDescription.UnknownPskIdentity:
			case AlertProtocol.AlertDescription.CertificateRequired:
			case AlertProtocol.AlertDescription.NoApplicationProtocol:
				break;
			default:
				throw new TlsFormatException($"The value is not defined (0x{value:X}).");
			}
		}

		/// <summary>
		/// True only for TlsEventKind.Alert; every other event kind returns false.
		/// </summary>
		internal static bool IsAlert(TlsEventKind value)
		{
			return value == TlsEventKind.Alert;
		}

		/// <summary>
		/// Only Warning and Fatal pass; any other level, including a zero value if that is neither
		/// member, throws.
		/// </summary>
		public static void EnsureDefined(AlertLevel value)
		{
			if (value != AlertLevel.Warning && value != AlertLevel.Fatal)
			{
				throw new TlsFormatException($"The value is not defined (0x{value:X}).");
			}
		}

		/// <summary>
		/// Delegates to IsDefined(ContentType), so the set of four accepted record types is kept in
		/// one place.
		/// </summary>
		public static void EnsureDefined(ContentType value)
		{
			if (!IsDefined(value))
			{
				throw new TlsFormatException($"The value is not defined (0x{value:X}).");
			}
		}

		public static bool IsDefined(ContentType value)
		{
			if (value == ContentType.ChangeCipherSpec || value == ContentType.Alert || value == ContentType.Handshake || value == ContentType.ApplicationData)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The twelve named members are accepted directly. Any other value is judged by its numeric
		/// code: 41 to 45 and 47 to 51 pass, while 46, 40 and 52 return false. For example, a value
		/// whose code is 43 returns true even though no case label names it.
		/// </summary>
		public static bool IsDefined(ExtensionType value)
		{
			switch (value)
			{
			case ExtensionType.server_name:
			case ExtensionType.max_fragment_length:
			case ExtensionType.status_request:
			case ExtensionType.supported_groups:
			case ExtensionType.signature_algorithms:
			case ExtensionType.use_srtp:
			case ExtensionType.heartbeat:
			case ExtensionType.application_layer_protocol_negotiation:
			case ExtensionType.signed_certificate_timestamp:
			case ExtensionType.client_certificate_type:
			case ExtensionType.server_certificate_type:
			case ExtensionType.padding:
				return true;
			default:
				{
					// The cast to ushort lets the range test work on the raw wire code rather than
					// on enum members.
					ushort code = (ushort)value;
					return (code >= 41 && code <= 45) || (code >= 47 && code <= 51);
				}
			}
		}

		/// <summary>
		/// Accepts the 16 signature schemes listed, both SHA-1 schemes among them. This is the same
		/// set that GetDescription(SignatureScheme) names and GetSignatureSchemeFromName parses.
		/// </summary>
		public static void EnsureDefined(SignatureScheme value)
		{
			switch (value)
			{
			case SignatureScheme.rsa_pkcs1_sha1:
			case SignatureScheme.ecdsa_sha1:
			case SignatureScheme.rsa_pkcs1_sha256:
			case SignatureScheme.ecdsa_secp256r1_sha256:
			case SignatureScheme.rsa_pkcs1_sha384:
			case SignatureScheme.ecdsa_secp384r1_sha384:
			case SignatureScheme.rsa_pkcs1_sha512:
			case SignatureScheme.ecdsa_secp521r1_sha512:
			case SignatureScheme.rsa_pss_rsae_sha256:
			case SignatureScheme.rsa_pss_rsae_sha384:
			case SignatureScheme.rsa_pss_rsae_sha512:
			case SignatureScheme.ed25519:
			case SignatureScheme.ed448:
			case SignatureScheme.rsa_pss_pss_sha256:
			case SignatureScheme.rsa_pss_pss_sha384:
			case SignatureScheme.rsa_pss_pss_sha512:
				break;
			default:
				throw new TlsFormatException($"The value is not defined (0x{value:X}).");
			}
		}

		/// <summary>
		/// Accepts 19 values: the ten message types, message_hash, and eight pseudo values,
		/// PseudoReserved1 to PseudoReserved5 among them. Those five reserved values pass here even
		/// though GetDescription(HandshakeType) renders them as "Unknown".
		/// </summary>
		public static void EnsureDefined(HandshakeType value)
		{
			switch (value)
			{
			case HandshakeType.client_hello:
			case HandshakeType.server_hello:
			case HandshakeType.new_session_ticket:
			case HandshakeType.end_of_early_data:
			case HandshakeType.encrypted_extensions:
			case HandshakeType.certificate:
			case HandshakeType.certificate_request:
			case HandshakeType.certificate_verify:
			case HandshakeType.finished:
			case HandshakeType.key_update:
			case HandshakeType.PseudoClientStartHandshake:
			case HandshakeType.PseudoClientDisconnected:
			case HandshakeType.PseudoEmpty:
			case HandshakeType.PseudoReserved1:
			case HandshakeType.PseudoReserved2:
			case HandshakeType.PseudoReserved3:
			case HandshakeType.PseudoReserved4:
			case HandshakeType.PseudoReserved5:
			case HandshakeType.message_hash:
				break;
			default:
				throw new TlsFormatException($"The value is not defined (0x{value:X}).");
			}
		}

		/// <summary>
		/// Only the two key update request values pass; anything else throws TlsFormatException
		/// with the value in hex.
		/// </summary>
		internal static void EnsureDefined(KeyUpdateType value)
		{
			if (value == KeyUpdateType.update_not_requested || value == KeyUpdateType.update_requested)
			{
				return;
			}
			throw new TlsFormatException($"The value is not defined (0x{value:X}).");
		}

		/// <summary>
		/// Exactly the five suites that ryxku.utrxn handles pass this check. Any other value
		/// throws TlsFormatException.
		/// </summary>
		internal static void EnsureDefined(StandardCipherSuite value)
		{
			switch (value)
			{
			case StandardCipherSuite.TLS_AES_128_GCM_SHA256:
			case StandardCipherSuite.TLS_AES_256_GCM_SHA384:
			case StandardCipherSuite.TLS_CHACHA20_POLY1305_SHA256:
			case StandardCipherSuite.TLS_AES_128_CCM_SHA256:
			case StandardCipherSuite.TLS_AES_128_CCM_8_SHA256:
				// Returning inside the switch leaves the throw below reachable only for values
				// with no matching case.
				return;
			}
			throw new TlsFormatException($"The value is not defined (0x{value:X}).");
		}

		/// <summary>
		/// Each of the four named directions maps to its own name, and any other value gives
		/// "Unknown" rather than a number.
		/// </summary>
		internal static string GetDescription(TrafficDirection value)
		{
			switch (value)
			{
			case TrafficDirection.Invalid:
				return "Invalid";
			case TrafficDirection.Receive:
				return "Receive";
			case TrafficDirection.Send:
				return "Send";
			case TrafficDirection.Other:
				return "Other";
			default:
				return "Unknown";
			}
		}

		/// <summary>
		/// Unknown values give "Unknown" rather than a hex code, so the raw number is lost in the
		/// text.
		/// </summary>
		internal static string GetDescription(KeyUpdateType value)
		{
			return value switch
			{
				KeyUpdateType.update_not_requested => "UpdateNoRequested", 
				KeyUpdateType.update_requested => "UpdateRequested", 
				_ => "Unknown", 
			};
		}

		/// <summary>
		/// Names the ten message types, message_hash and three pseudo values. PseudoReserved1 to
		/// PseudoReserved5 and any unlisted value all fall to "Unknown".
		/// </summary>
		internal static string GetDescription(HandshakeType value)
		{
			switch (value)
			{
			case HandshakeType.client_hello:
				return "ClientHello";
			case HandshakeType.server_hello:
				return "ServerHello";
			case HandshakeType.new_session_ticket:
				return "NewSessionTicket";
			case HandshakeType.end_of_early_data:
				return "EndOfEarlyData";
			case HandshakeType.encrypted_extensions:
				return "EncryptedExtensions";
			case HandshakeType.certificate:
				return "Certificate";
			case HandshakeType.certificate_request:
				return "CertificateRequest";
			case HandshakeType.certificate_verify:
				return "CertificateVerify";
			case HandshakeType.finished:
				return "Finished";
			case HandshakeType.key_update:
				return "KeyUpdate";
			case HandshakeType.message_hash:
				return "MessageHash";
			case HandshakeType.PseudoClientStartHandshake:
				return "PseudoClientStartHandshake";
			case HandshakeType.PseudoClientDisconnected:
				return "PseudoClientDisconnect";
			case HandshakeType.PseudoEmpty:
				return "PseudoEmpty";
			default:
				return "Unknown";
			}
		}

		/// <summary>
		/// The none method is rendered as the text "null"; anything besides none and deflate gives
		/// "Unknown".
		/// </summary>
		internal static string GetDescription(CompressionMethod value)
		{
			return value switch
			{
				CompressionMethod.none => "null", 
				CompressionMethod.deflate => "deflate", 
				_ => "Unknown", 
			};
		}

		/// <summary>
		/// The ten standard groups return their own names. Any other value is reinterpreted as
		/// LegacyNamedGroup, so three brainpool curves can still be shown, in lowercase. Everything
		/// else is printed as at least four hex digits, so a value of 0x00AB becomes "0x00AB".
		/// </summary>
		public static string GetDescription(NamedGroup value)
		{
			switch (value)
			{
			case NamedGroup.secp256r1:
				return "secp256r1";
			case NamedGroup.secp384r1:
				return "secp384r1";
			case NamedGroup.secp521r1:
				return "secp521r1";
			case NamedGroup.x25519:
				return "x25519";
			case NamedGroup.x448:
				return "x448";
			case NamedGroup.ffdhe2048:
				return "ffdhe2048";
			case NamedGroup.ffdhe3072:
				return "ffdhe3072";
			case NamedGroup.ffdhe4096:
				return "ffdhe4096";
			case NamedGroup.ffdhe6144:
				return "ffdhe6144";
			case NamedGroup.ffdhe8192:
				return "ffdhe8192";
			default:
				// The cast reads the same number through LegacyNamedGroup, so codes outside
				// NamedGroup's members can still be matched by name.
				switch ((LegacyNamedGroup)value)
				{
				case LegacyNamedGroup.brainpoolP256r1:
					return "brainpoolp256r1";
				case LegacyNamedGroup.brainpoolP384r1:
					return "brainpoolp384r1";
				case LegacyNamedGroup.brainpoolP512r1:
					return "brainpoolp512r1";
				default:
					return FormatHexValue((ushort)value, 2);
				}
			}
		}

		/// <summary>
		/// The five suites that EnsureDefined(StandardCipherSuite) accepts are named here. Any
		/// other suite code is printed as four hex digits through FormatHexValue with size 2.
		/// </summary>
		public static string GetDescription(StandardCipherSuite value)
		{
			switch (value)
			{
			case StandardCipherSuite.TLS_AES_128_GCM_SHA256:
				return "TLS_AES_128_GCM_SHA256";
			case StandardCipherSuite.TLS_AES_256_GCM_SHA384:
				return "TLS_AES_256_GCM_SHA384";
			case StandardCipherSuite.TLS_CHACHA20_POLY1305_SHA256:
				return "TLS_CHACHA20_POLY1305_SHA256";
			case StandardCipherSuite.TLS_AES_128_CCM_SHA256:
				return "TLS_AES_128_CCM_SHA256";
			case StandardCipherSuite.TLS_AES_128_CCM_8_SHA256:
				return "TLS_AES_128_CCM_8_SHA256";
			default:
				return FormatHexValue((ushort)value, 2);
			}
		}

		/// <summary>
		/// Unlisted versions go through the one-argument FormatHexValue, which also pads to four
		/// digits, so a value of 0x0200 prints as "0x0200".
		/// </summary>
		public static string GetDescription(TlsVersion value)
		{
			return value switch
			{
				TlsVersion.TLS_1_0 => "TLS_1.0", 
				TlsVersion.TLS_1_1 => "TLS_1.1", 
				TlsVersion.TLS_1_2 => "TLS_1.2", 
				TlsVersion.TLS_1_3 => "TLS_1.3", 
				_ => FormatHexValue((ushort)value), 
			};
		}

		/// <summary>
		/// The fallback casts to byte but uses the one-argument overload, so it still pads to four
		/// digits: a mode value of 5 prints as "0x0005", not "0x05".
		/// </summary>
		public static string GetDescription(PskKeyExchangeMode value)
		{
			return value switch
			{
				PskKeyExchangeMode.psk_ke => "psk_ke", 
				PskKeyExchangeMode.psk_dhe_ke => "psk_dhe_ke", 
				_ => FormatHexValue((byte)value), 
			};
		}

		/// <summary>
		/// CertificateType.Default is shown as "X509"; values outside the three listed give
		/// "Unknown" without their number.
		/// </summary>
		internal static string GetDescription(CertificateType value)
		{
			return value switch
			{
				CertificateType.Default => "X509", 
				CertificateType.PGP => "OpenPGP", 
				CertificateType.RawPublicKey => "RawPublicKey", 
				_ => "Unknown", 
			};
		}

		/// <summary>
		/// Names the same 16 schemes that EnsureDefined(SignatureScheme) accepts, so every name
		/// returned here parses back through GetSignatureSchemeFromName. The hex fallback for other
		/// values does not parse back.
		/// </summary>
		public static string GetDescription(SignatureScheme value)
		{
			switch (value)
			{
			case SignatureScheme.rsa_pkcs1_sha256:
				return "rsa_pkcs1_sha256";
			case SignatureScheme.rsa_pkcs1_sha384:
				return "rsa_pkcs1_sha384";
			case SignatureScheme.rsa_pkcs1_sha512:
				return "rsa_pkcs1_sha512";
			case SignatureScheme.ecdsa_secp256r1_sha256:
				return "ecdsa_secp256r1_sha256";
			case SignatureScheme.ecdsa_secp384r1_sha384:
				return "ecdsa_secp384r1_sha384";
			case SignatureScheme.ecdsa_secp521r1_sha512:
				return "ecdsa_secp521r1_sha512";
			case SignatureScheme.rsa_pss_rsae_sha256:
				return "rsa_pss_rsae_sha256";
			case SignatureScheme.rsa_pss_rsae_sha384:
				return "rsa_pss_rsae_sha384";
			case SignatureScheme.rsa_pss_rsae_sha512:
				return "rsa_pss_rsae_sha512";
			case SignatureScheme.ed25519:
				return "ed25519";
			case SignatureScheme.ed448:
				return "ed448";
			case SignatureScheme.rsa_pss_pss_sha256:
				return "rsa_pss_pss_sha256";
			case SignatureScheme.rsa_pss_pss_sha384:
				return "rsa_pss_pss_sha384";
			case SignatureScheme.rsa_pss_pss_sha512:
				return "rsa_pss_pss_sha512";
			case SignatureScheme.rsa_pkcs1_sha1:
				return "rsa_pkcs1_sha1";
			case SignatureScheme.ecdsa_sha1:
				return "ecdsa_sha1";
			default:
				return FormatHexValue((ushort)value, 2);
			}
		}

		/// <summary>
		/// The fallback formats the int as four bytes, giving eight digits: a value of 16 becomes
		/// "0x00000010".
		/// </summary>
		public static string GetDescription(ValidationMode value)
		{
			return value switch
			{
				ValidationMode.WithoutRoot => "WithoutRoot", 
				ValidationMode.LeafOnly => "LeafOnly", 
				ValidationMode.CurrentChain => "CurrentChain", 
				ValidationMode.WithRoot => "WithRoot", 
				_ => FormatHexValue((int)value, 4), 
			};
		}

		/// <summary>
		/// Names the twelve extensions that IsDefined(ExtensionType) lists plus ten more named
		/// members. Other values are retried as LegacyExtensionType for two more names. Anything
		/// left is printed as four hex digits.
		/// </summary>
		internal static string GetDescription(ExtensionType value)
		{
			switch (value)
			{
			case ExtensionType.server_name:
				return "ServerName";
			case ExtensionType.max_fragment_length:
				return "MaxFragmentLength";
			case ExtensionType.status_request:
				return "StatusRequest";
			case ExtensionType.supported_groups:
				return "SupportedGroups";
			case ExtensionType.signature_algorithms:
				return "SignatureAlgorithms";
			case ExtensionType.use_srtp:
				return "UseSrtp";
			case ExtensionType.heartbeat:
				return "Heartbeat";
			case ExtensionType.application_layer_protocol_negotiation:
				return "ApplicationLayerProtocolNegotiation";
			case ExtensionType.signed_certificate_timestamp:
				return "SignedCertificateTimestamp";
			case ExtensionType.client_certificate_type:
				return "ClientCertificateType";
			case ExtensionType.server_certificate_type:
				return "ServerCertificateType";
			case ExtensionType.padding:
				return "Padding";
			case ExtensionType.key_share:
				return "KeyShare";
			case ExtensionType.pre_shared_key:
				return "PreSharedKey";
			case ExtensionType.early_data:
				return "EarlyData";
			case ExtensionType.supported_versions:
				return "SupportedVersions";
			case ExtensionType.cookie:
				return "Cookie";
			case ExtensionType.psk_key_exchange_modes:
				return "PskKeyExchangeModes";
			case ExtensionType.certificate_authorities:
				return "CertificateAuthorities";
			case ExtensionType.oid_filters:
				return "OidFilters";
			case ExtensionType.post_handshake_auth:
				return "PostHandshakeAuth";
			default:
				// Reinterpreting the value as LegacyExtensionType allows codes with no
				// ExtensionType member to be named.
				switch ((LegacyExtensionType)value)
				{
				case LegacyExtensionType.ec_point_formats:
					return "ECPointFormats";
				case LegacyExtensionType.renegotiation_info:
					return "RenegotiationInfo";
				default:
					return FormatHexValue((ushort)value, 2);
				}
			}
		}

		/// <summary>
		/// Names the same 27 descriptions that EnsureDefined accepts. Any other code is prefixed
		/// with "Unknown " and shown as two hex digits after a byte cast, so a value of 200 gives
		/// "Unknown 0xC8".
		/// </summary>
		internal static string GetDescription(AlertProtocol.AlertDescription value)
		{
			switch (value)
			{
			case AlertProtocol.AlertDescription.CloseNotify:
				return "CloseNotify";
			case AlertProtocol.AlertDescription.Unexpected_Message:
				return "UnexpectedMessage";
			case AlertProtocol.AlertDescription.BadRecordMac:
				return "BadRecordMac";
			case AlertProtocol.AlertDescription.RecordOverflow:
				return "RecordOverflow";
			case AlertProtocol.AlertDescription.HandshakeFailure:
				return "HandshakeFailure";
			case AlertProtocol.AlertDescription.BadCertificate:
				return "BadCertificate";
			case AlertProtocol.AlertDescription.UnsupportedCertificate:
				return "UnsupportedCertificate";
			case AlertProtocol.AlertDescription.CertificateRevoked:
				return "CertificateRevoked";
			case AlertProtocol.AlertDescription.CertificateExpired:
				return "CertificateExpired";
			case AlertProtocol.AlertDescription.CertificateUnknown:
				return "CertificateUnknown";
			case AlertProtocol.AlertDescription.IllegalParameter:
				return "IllegalParameter";
			case AlertProtocol.AlertDescription.UnknownCa:
				return "UnknownCa";
			case AlertProtocol.AlertDescription.AccessDenied:
				return "AccessDenied";
			case AlertProtocol.AlertDescription.DecodeError:
				return "DecodeError";
			case AlertProtocol.AlertDescription.DecryptError:
				return "DecryptError";
			case AlertProtocol.AlertDescription.ProtocolVersion:
				return "ProtocolVersion";
			case AlertProtocol.AlertDescription.InsufficientSecurity:
				return "InsufficientSecurity";
			case AlertProtocol.AlertDescription.InternalError:
				return "InternalError";
			case AlertProtocol.AlertDescription.InappropriateFallback:
				return "InappropriateFallback";
			case AlertProtocol.AlertDescription.UserCanceled:
				return "UserCanceled";
			case AlertProtocol.AlertDescription.MissingExtension:
				return "MissingExtension";
			case AlertProtocol.AlertDescription.UnsupportedExtension:
				return "UnsupportedExtension";
			case AlertProtocol.AlertDescription.UnrecognizedName:
				return "UnrecognizedName";
			case AlertProtocol.AlertDescription.BadCertificateStatusResponse:
				return "BadCertificateStatusResponse";
			case AlertProtocol.AlertDescription.UnknownPskIdentity:
				return "UnknownPskIdentity";
			case AlertProtocol.AlertDescription.CertificateRequired:
				return "CertificateRequired";
			case AlertProtocol.AlertDescription.NoApplicationProtocol:
				return "NoApplicationProtocol";
			default:
				return $"Unknown {FormatHexValue((byte)value, 1)}";
			}
		}

		/// <summary>
		/// Only Warning and Fatal are named, matching EnsureDefined(AlertLevel); anything else
		/// gives "Unknown".
		/// </summary>
		internal static string GetDescription(AlertLevel value)
		{
			return value switch
			{
				AlertLevel.Warning => "Warning", 
				AlertLevel.Fatal => "Fatal", 
				_ => "Unknown", 
			};
		}

		/// <summary>
		/// Local and Remote are named; any other source gives "Unknown".
		/// </summary>
		internal static string GetDescription(TlsErrorSource value)
		{
			return value switch
			{
				TlsErrorSource.Local => "Local", 
				TlsErrorSource.Remote => "Remote", 
				_ => "Unknown", 
			};
		}

		/// <summary>
		/// Names the same four record types that IsDefined(ContentType) accepts; any other value
		/// gives "Unknown".
		/// </summary>
		internal static string GetDescription(ContentType value)
		{
			switch (value)
			{
			case ContentType.ChangeCipherSpec:
				return "ChangeCipherSpec";
			case ContentType.Alert:
				return "Alert";
			case ContentType.Handshake:
				return "Handshake";
			case ContentType.ApplicationData:
				return "ApplicationData";
			default:
				return "Unknown";
			}
		}

		/// <summary>
		/// True only for psk_ke and psk_dhe_ke, the two modes that GetDescription and
		/// GetPskKeyExchangeModeFromName also handle.
		/// </summary>
		public static bool IsDefined(PskKeyExchangeMode value)
		{
			if (value == PskKeyExchangeMode.psk_ke || value == PskKeyExchangeMode.psk_dhe_ke)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// True only for the four versions from TLS 1.0 to 1.3; any other number, such as an
		/// SSL-era code, returns false.
		/// </summary>
		public static bool IsDefined(TlsVersion value)
		{
			if (value == TlsVersion.TLS_1_0 || value == TlsVersion.TLS_1_1 || value == TlsVersion.TLS_1_2 || value == TlsVersion.TLS_1_3)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The parameter named namedGroup holds a mode name, matched case-insensitively. Null,
		/// empty or unknown input returns NullableResult Null instead of throwing. A matched mode
		/// is returned directly and converted implicitly into a NullableResult.
		/// </summary>
		public static NullableResult<PskKeyExchangeMode> GetPskKeyExchangeModeFromName(string namedGroup)
		{
			if (string.IsNullOrEmpty(namedGroup))
			{
				return NullableResult<PskKeyExchangeMode>.Null;
			}
			switch (namedGroup.ToLowerInvariant())
			{
			case "psk_ke":
				return PskKeyExchangeMode.psk_ke;
			case "psk_dhe_ke":
				return PskKeyExchangeMode.psk_dhe_ke;
			default:
				return NullableResult<PskKeyExchangeMode>.Null;
			}
		}

		/// <summary>
		/// Recognises exactly the 16 names that GetDescription(SignatureScheme) produces,
		/// regardless of case, so "ED25519" gives ed25519. Empty, null or unlisted names return
		/// NullableResult Null. As with the PSK parser, the parameter named namedGroup holds a
		/// scheme name.
		/// </summary>
		public static NullableResult<SignatureScheme> GetSignatureSchemeFromName(string namedGroup)
		{
			if (string.IsNullOrEmpty(namedGroup))
			{
				return NullableResult<SignatureScheme>.Null;
			}
			switch (namedGroup.ToLowerInvariant())
			{
			case "rsa_pkcs1_sha256":
				return SignatureScheme.rsa_pkcs1_sha256;
			case "rsa_pkcs1_sha384":
				return SignatureScheme.rsa_pkcs1_sha384;
			case "rsa_pkcs1_sha512":
				return SignatureScheme.rsa_pkcs1_sha512;
			case "ecdsa_secp256r1_sha256":
				return SignatureScheme.ecdsa_secp256r1_sha256;
			case "ecdsa_secp384r1_sha384":
				return SignatureScheme.ecdsa_secp384r1_sha384;
			case "ecdsa_secp521r1_sha512":
				return SignatureScheme.ecdsa_secp521r1_sha512;
			case "rsa_pss_rsae_sha256":
				return SignatureScheme.rsa_pss_rsae_sha256;
			case "rsa_pss_rsae_sha384":
				return SignatureScheme.rsa_pss_rsae_sha384;
			case "rsa_pss_rsae_sha512":
				return SignatureScheme.rsa_pss_rsae_sha512;
			case "ed25519":
				return SignatureScheme.ed25519;
			case "ed448":
				return SignatureScheme.ed448;
			case "rsa_pss_pss_sha256":
				return SignatureScheme.rsa_pss_pss_sha256;
			case "rsa_pss_pss_sha384":
				return SignatureScheme.rsa_pss_pss_sha384;
			case "rsa_pss_pss_sha512":
				return SignatureScheme.rsa_pss_pss_sha512;
			case "rsa_pkcs1_sha1":
				return SignatureScheme.rsa_pkcs1_sha1;
			case "ecdsa_sha1":
				return SignatureScheme.ecdsa_sha1;
			default:
				return NullableResult<SignatureScheme>.Null;
			}
		}
	}
}
