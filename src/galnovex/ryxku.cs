/*
 * Names and range checks for the TLS enumerations, as the log and error texts show them: hsnpp
 * names a handshake message type and nxfhq rejects a value that is no message type; jcvkm names
 * an extension type and fuijb tells whether it is one of the known types; selnr tells whether a
 * server name type is supported; ikaoc and tdajg reject an undefined signature scheme or key update
 * request, and vsfxr, trbsf, waknj, drvnb, vvwyy, wyegl and immcz name the values the handshake log
 * shows; tjpwg and xbygd check a record content type and vukef names it; aifaq tells whether a
 * record version is one of TLS 1.0 to 1.3; boptb gives the alert for a rejected certificate;
 * utrxn builds the cipher settings of a negotiated connection, and bghea, rrqei, cjuhd and pgnew
 * give the informal names the negotiation log shows.
 */
namespace galnovex
{
	internal static class ryxku
	{
		/// <summary>
		/// The name of a handshake message type; the pseudo types and any undefined value print as
		/// "Unknown", except the first three pseudo types, which have names of their own.
		/// </summary>
		public static string hsnpp(zutnx value)
		{
			switch (value)
			{
			case zutnx.qdqfo:
				return "ClientHello";
			case zutnx.xqjsn:
				return "ServerHello";
			case zutnx.wizja:
				return "NewSessionTicket";
			case zutnx.ojphf:
				return "EndOfEarlyData";
			case zutnx.voxnn:
				return "EncryptedExtensions";
			case zutnx.mitwd:
				return "Certificate";
			case zutnx.mpvzw:
				return "CertificateRequest";
			case zutnx.nafnd:
				return "CertificateVerify";
			case zutnx.avyph:
				return "Finished";
			case zutnx.eymap:
				return "KeyUpdate";
			case zutnx.npygr:
				return "PseudoClientStartHandshake";
			case zutnx.xmrct:
				return "PseudoClientDisconnect";
			case zutnx.qolic:
				return "PseudoEmpty";
			default:
				return "Unknown";
			}
		}

		/// <summary>
		/// Throws when value is not a handshake message type: the real types and the eight pseudo
		/// types pass, anything else (0 included) fails.
		/// </summary>
		public static void nxfhq(zutnx value)
		{
			switch (value)
			{
			case zutnx.qdqfo:
			case zutnx.xqjsn:
			case zutnx.wizja:
			case zutnx.ojphf:
			case zutnx.voxnn:
			case zutnx.mitwd:
			case zutnx.mpvzw:
			case zutnx.nafnd:
			case zutnx.avyph:
			case zutnx.eymap:
			case zutnx.npygr:
			case zutnx.xmrct:
			case zutnx.qolic:
			case zutnx.zeiaf:
			case zutnx.vmduk:
			case zutnx.cjkom:
			case zutnx.kwtbi:
			case zutnx.ietef:
				break;
			default:
				throw new lwldr(vsbil.yaxws("The value is not defined (0x{0:X}).", (byte)value));
			}
		}

		/// <summary>
		/// The name of an extension type; a value that is no known type prints as "Unknown".
		/// </summary>
		public static string jcvkm(gnrok value)
		{
			switch (value)
			{
			case gnrok.mvkvg:
				return "ServerName";
			case gnrok.rgeby:
				return "MaxFragmentLength";
			case gnrok.reeox:
				return "StatusRequest";
			case gnrok.qxqkn:
				return "SupportedGroups";
			case gnrok.tbrvj:
				return "SignatureAlgorithms";
			case gnrok.kfiph:
				return "UseSrtp";
			case gnrok.cokni:
				return "Heartbeat";
			case gnrok.ppsye:
				return "AppLayerProtocolNegotiation";
			case gnrok.zitmi:
				return "SignedCertificateTimestamp";
			case gnrok.inbum:
				return "ClientCertificateType";
			case gnrok.kajgd:
				return "ServerCertificateType";
			case gnrok.lrthe:
				return "Padding";
			case gnrok.sbkss:
				return "PreSharedKey";
			case gnrok.ilytr:
				return "EarlyData";
			case gnrok.vnoen:
				return "SupportedVersions";
			case gnrok.gbeum:
				return "Cookie";
			case gnrok.besde:
				return "PskKeyExchangeModes";
			case gnrok.nupbl:
				return "CertificateAuthorities";
			case gnrok.htjey:
				return "OidFilters";
			case gnrok.rlrfh:
				return "PostHandshakeAuth";
			case gnrok.aaxza:
				return "SignatureAlgorithmsCert";
			case gnrok.poyoi:
				return "KeyShare";
			default:
				return "Unknown";
			}
		}

		/// <summary>
		/// Whether value is one of the known extension types.
		/// </summary>
		public static bool fuijb(gnrok value)
		{
			switch (value)
			{
			case gnrok.mvkvg:
			case gnrok.rgeby:
			case gnrok.reeox:
			case gnrok.qxqkn:
			case gnrok.tbrvj:
			case gnrok.kfiph:
			case gnrok.cokni:
			case gnrok.ppsye:
			case gnrok.zitmi:
			case gnrok.inbum:
			case gnrok.kajgd:
			case gnrok.lrthe:
			case gnrok.sbkss:
			case gnrok.ilytr:
			case gnrok.vnoen:
			case gnrok.gbeum:
			case gnrok.besde:
			case gnrok.nupbl:
			case gnrok.htjey:
			case gnrok.rlrfh:
			case gnrok.aaxza:
			case gnrok.poyoi:
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// Whether a server name of this type is supported; host_name is the only one.
		/// </summary>
		public static bool selnr(zqqzj value)
		{
			return value == zqqzj.peshg;
		}

		/// <summary>
		/// Throws when value is no signature scheme this engine knows.
		/// </summary>
		public static void ikaoc(jhjqd value)
		{
			switch ((ushort)value)
			{
			case 0x0201:
			case 0x0203:
			case 0x0401:
			case 0x0403:
			case 0x0501:
			case 0x0503:
			case 0x0601:
			case 0x0603:
			case 0x0804:
			case 0x0805:
			case 0x0806:
			case 0x0807:
			case 0x0808:
			case 0x0809:
			case 0x080A:
			case 0x080B:
				break;
			default:
				throw new lwldr(vsbil.yaxws("The value is not defined (0x{0:X}).", (ushort)value));
			}
		}

		/// <summary>
		/// Throws when value is neither update_not_requested nor update_requested.
		/// </summary>
		public static void tdajg(fvsgx value)
		{
			if (value == fvsgx.katsj || value == fvsgx.extub)
			{
				return;
			}
			throw new lwldr(vsbil.yaxws("The value is not defined (0x{0:X}).", (byte)value));
		}

		/// <summary>
		/// The name of a key update request.
		/// </summary>
		public static string vsfxr(fvsgx value)
		{
			switch (value)
			{
			case fvsgx.katsj:
				return "UpdateNoRequested";
			case fvsgx.extub:
				return "UpdateRequested";
			default:
				return "Unknown";
			}
		}

		/// <summary>
		/// The name of a compression method.
		/// </summary>
		public static string trbsf(xtmad value)
		{
			switch (value)
			{
			case xtmad.atsss:
				return "null";
			case xtmad.gqufv:
				return "deflate";
			default:
				return "Unknown";
			}
		}

		/// <summary>
		/// The name of a group; the brainpool codes of earlier versions are named too, and any
		/// other value prints as four hex digits.
		/// </summary>
		public static string waknj(Rebex.Net.NamedGroup value)
		{
			switch (value)
			{
			case Rebex.Net.NamedGroup.secp256r1:
				return "secp256r1";
			case Rebex.Net.NamedGroup.secp384r1:
				return "secp384r1";
			case Rebex.Net.NamedGroup.secp521r1:
				return "secp521r1";
			case Rebex.Net.NamedGroup.x25519:
				return "x25519";
			case Rebex.Net.NamedGroup.x448:
				return "x448";
			case Rebex.Net.NamedGroup.ffdhe2048:
				return "ffdhe2048";
			case Rebex.Net.NamedGroup.ffdhe3072:
				return "ffdhe3072";
			case Rebex.Net.NamedGroup.ffdhe4096:
				return "ffdhe4096";
			case Rebex.Net.NamedGroup.ffdhe6144:
				return "ffdhe6144";
			case Rebex.Net.NamedGroup.ffdhe8192:
				return "ffdhe8192";
			}
			switch ((Rebex.Net.Tls13.LegacyNamedGroup)value)
			{
			case Rebex.Net.Tls13.LegacyNamedGroup.brainpoolP256r1:
				return "brainpoolp256r1";
			case Rebex.Net.Tls13.LegacyNamedGroup.brainpoolP384r1:
				return "brainpoolp384r1";
			case Rebex.Net.Tls13.LegacyNamedGroup.brainpoolP512r1:
				return "brainpoolp512r1";
			default:
				return vsbil.yaxws("0x{0:X4}", (ushort)value);
			}
		}

		/// <summary>
		/// The name of a cipher suite; any other value prints as four hex digits.
		/// </summary>
		public static string drvnb(Rebex.Net.Tls13.StandardCipherSuite value)
		{
			switch (value)
			{
			case Rebex.Net.Tls13.StandardCipherSuite.TLS_AES_128_GCM_SHA256:
				return "TLS_AES_128_GCM_SHA256";
			case Rebex.Net.Tls13.StandardCipherSuite.TLS_AES_256_GCM_SHA384:
				return "TLS_AES_256_GCM_SHA384";
			case Rebex.Net.Tls13.StandardCipherSuite.TLS_CHACHA20_POLY1305_SHA256:
				return "TLS_CHACHA20_POLY1305_SHA256";
			case Rebex.Net.Tls13.StandardCipherSuite.TLS_AES_128_CCM_SHA256:
				return "TLS_AES_128_CCM_SHA256";
			case Rebex.Net.Tls13.StandardCipherSuite.TLS_AES_128_CCM_8_SHA256:
				return "TLS_AES_128_CCM_8_SHA256";
			default:
				return vsbil.yaxws("0x{0:X4}", (ushort)value);
			}
		}

		/// <summary>
		/// The name of a protocol version; any other value prints as four hex digits.
		/// </summary>
		public static string vvwyy(wiwjy value)
		{
			switch (value)
			{
			case wiwjy.xapra:
				return "TLS_1.0";
			case wiwjy.aigko:
				return "TLS_1.1";
			case wiwjy.sdien:
				return "TLS_1.2";
			case wiwjy.vdfqy:
				return "TLS_1.3";
			default:
				return vsbil.yaxws("0x{0:X4}", (ushort)value);
			}
		}

		/// <summary>
		/// The name of a certificate type (1 is OpenPGP).
		/// </summary>
		public static string wyegl(igipt value)
		{
			switch ((int)value)
			{
			case 0:
				return "X509";
			case 1:
				return "OpenPGP";
			case 2:
				return "RawPublicKey";
			default:
				return "Unknown";
			}
		}

		/// <summary>
		/// The name of a signature scheme; any other value prints as four hex digits.
		/// </summary>
		public static string immcz(jhjqd value)
		{
			switch ((ushort)value)
			{
			case 0x0401:
				return "rsa_pkcs1_sha256";
			case 0x0501:
				return "rsa_pkcs1_sha384";
			case 0x0601:
				return "rsa_pkcs1_sha512";
			case 0x0403:
				return "ecdsa_secp256r1_sha256";
			case 0x0503:
				return "ecdsa_secp384r1_sha384";
			case 0x0603:
				return "ecdsa_secp521r1_sha512";
			case 0x0804:
				return "rsa_pss_rsae_sha256";
			case 0x0805:
				return "rsa_pss_rsae_sha384";
			case 0x0806:
				return "rsa_pss_rsae_sha512";
			case 0x0807:
				return "ed25519";
			case 0x0808:
				return "ed448";
			case 0x0809:
				return "rsa_pss_pss_sha256";
			case 0x080A:
				return "rsa_pss_pss_sha384";
			case 0x080B:
				return "rsa_pss_pss_sha512";
			case 0x0201:
				return "rsa_pkcs1_sha1";
			case 0x0203:
				return "ecdsa_sha1";
			default:
				return vsbil.yaxws("0x{0:X4}", (ushort)value);
			}
		}

		/// <summary>
		/// Whether value is one of the four record content types; hnzap (0) is none.
		/// </summary>
		public static bool tjpwg(idujr value)
		{
			switch (value)
			{
			case idujr.jumfq:
			case idujr.raham:
			case idujr.nqlwy:
			case idujr.ckfrg:
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// Throws when value is not one of the four record content types.
		/// </summary>
		public static void xbygd(idujr value)
		{
			if (!tjpwg(value))
			{
				throw new lwldr(vsbil.yaxws("The value is not defined (0x{0:X}).", (byte)value));
			}
		}

		/// <summary>
		/// The name of a record content type; any other value prints as "Unknown".
		/// </summary>
		public static string vukef(idujr value)
		{
			switch (value)
			{
			case idujr.jumfq:
				return "ChangeCipherSpec";
			case idujr.raham:
				return "Alert";
			case idujr.nqlwy:
				return "Handshake";
			case idujr.ckfrg:
				return "ApplicationData";
			default:
				return "Unknown";
			}
		}

		/// <summary>
		/// Whether value is one of the TLS versions 1.0 to 1.3; tfphy (0) and any other code fail.
		/// </summary>
		public static bool aifaq(wiwjy value)
		{
			switch (value)
			{
			case wiwjy.xapra:
			case wiwjy.aigko:
			case wiwjy.sdien:
			case wiwjy.vdfqy:
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// Turns a rejected certificate verdict into the alert to send. Accept is not a rejection,
		/// so callers must test for it first; passing it throws. Several verdicts share the same
		/// alert: name mismatch, failed revocation checks and any verdict not listed all give
		/// CertificateUnknown.
		/// </summary>
		public static Rebex.Net.Tls13.AlertProtocol.AlertDescription boptb(Rebex.Net.TlsCertificateAcceptance value)
		{
			switch (value)
			{
			case Rebex.Net.TlsCertificateAcceptance.Accept:
				// Thrown because there is no alert that fits an accepted certificate, so calling
				// this after acceptance is a usage error.
				throw new System.InvalidOperationException("Invalid use of method.");
			case Rebex.Net.TlsCertificateAcceptance.CommonNameMismatch:
				return Rebex.Net.Tls13.AlertProtocol.AlertDescription.CertificateUnknown;
			case Rebex.Net.TlsCertificateAcceptance.RevocationCheckFailed:
				return Rebex.Net.Tls13.AlertProtocol.AlertDescription.CertificateUnknown;
			case Rebex.Net.TlsCertificateAcceptance.UnsupportedSignatureAlgorithm:
				return Rebex.Net.Tls13.AlertProtocol.AlertDescription.UnsupportedCertificate;
			case Rebex.Net.TlsCertificateAcceptance.Bad:
				return Rebex.Net.Tls13.AlertProtocol.AlertDescription.BadCertificate;
			case Rebex.Net.TlsCertificateAcceptance.Unsupported:
				return Rebex.Net.Tls13.AlertProtocol.AlertDescription.UnsupportedCertificate;
			case Rebex.Net.TlsCertificateAcceptance.Revoked:
				return Rebex.Net.Tls13.AlertProtocol.AlertDescription.CertificateRevoked;
			case Rebex.Net.TlsCertificateAcceptance.Expired:
				return Rebex.Net.Tls13.AlertProtocol.AlertDescription.CertificateExpired;
			case Rebex.Net.TlsCertificateAcceptance.UnknownAuthority:
				return Rebex.Net.Tls13.AlertProtocol.AlertDescription.UnknownCa;
			default:
				return Rebex.Net.Tls13.AlertProtocol.AlertDescription.CertificateUnknown;
			}
		}

		/// <summary>
		/// The cipher settings of a negotiated connection. The suite decides the bulk algorithm,
		/// mode and key size, the version the protocol, and the group the key exchange kind. A
		/// suite not listed leaves the algorithm and mode at None and the key size at 0, so the
		/// result describes no bulk cipher rather than throwing.
		/// </summary>
		public static Rebex.Net.TlsCipher utrxn(wiwjy version, Rebex.Net.NamedGroup group, Rebex.Net.Tls13.StandardCipherSuite cipherSuite)
		{
			Rebex.Net.TlsBulkCipherAlgorithm bulkCipherAlgorithm = Rebex.Net.TlsBulkCipherAlgorithm.None;
			Rebex.Net.TlsBulkCipherMode bulkCipherMode = Rebex.Net.TlsBulkCipherMode.None;
			int keySize = 0;
			switch (cipherSuite)
			{
			case Rebex.Net.Tls13.StandardCipherSuite.TLS_CHACHA20_POLY1305_SHA256:
				bulkCipherAlgorithm = Rebex.Net.TlsBulkCipherAlgorithm.Chacha20Poly1305;
				bulkCipherMode = Rebex.Net.TlsBulkCipherMode.GCM;
				// Key sizes are in bytes: 32 bytes is a 256-bit key and 16 bytes a 128-bit key.
				keySize = 32;
				break;
			case Rebex.Net.Tls13.StandardCipherSuite.TLS_AES_128_GCM_SHA256:
				bulkCipherAlgorithm = Rebex.Net.TlsBulkCipherAlgorithm.AES;
				bulkCipherMode = Rebex.Net.TlsBulkCipherMode.GCM;
				keySize = 16;
				break;
			case Rebex.Net.Tls13.StandardCipherSuite.TLS_AES_256_GCM_SHA384:
				bulkCipherAlgorithm = Rebex.Net.TlsBulkCipherAlgorithm.AES;
				bulkCipherMode = Rebex.Net.TlsBulkCipherMode.GCM;
				keySize = 32;
				break;
			// The two CCM suites set no bulk cipher mode, so it stays at None.
			case Rebex.Net.Tls13.StandardCipherSuite.TLS_AES_128_CCM_SHA256:
				bulkCipherAlgorithm = Rebex.Net.TlsBulkCipherAlgorithm.AES;
				keySize = 16;
				break;
			case Rebex.Net.Tls13.StandardCipherSuite.TLS_AES_128_CCM_8_SHA256:
				bulkCipherAlgorithm = Rebex.Net.TlsBulkCipherAlgorithm.AES;
				keySize = 16;
				break;
			}
			Rebex.Net.TlsProtocol protocol;
			switch (version)
			{
			case wiwjy.xapra:
				protocol = Rebex.Net.TlsProtocol.TLS10;
				break;
			case wiwjy.aigko:
				protocol = Rebex.Net.TlsProtocol.TLS11;
				break;
			case wiwjy.sdien:
				protocol = Rebex.Net.TlsProtocol.TLS12;
				break;
			case wiwjy.vdfqy:
				protocol = Rebex.Net.TlsProtocol.TLS13;
				break;
			default:
				protocol = Rebex.Net.TlsProtocol.None;
				break;
			}
			// secp and x25519 groups are elliptic-curve (ECDHE), ffdhe groups finite-field (DHE);
			// any other group, x448 included, maps to None.
			Rebex.Net.TlsKeyExchangeAlgorithm keyExchangeAlgorithm;
			switch (group)
			{
			case Rebex.Net.NamedGroup.secp256r1:
			case Rebex.Net.NamedGroup.secp384r1:
			case Rebex.Net.NamedGroup.secp521r1:
			case Rebex.Net.NamedGroup.x25519:
				keyExchangeAlgorithm = Rebex.Net.TlsKeyExchangeAlgorithm.ECDHE;
				break;
			case Rebex.Net.NamedGroup.ffdhe2048:
			case Rebex.Net.NamedGroup.ffdhe3072:
			case Rebex.Net.NamedGroup.ffdhe4096:
			case Rebex.Net.NamedGroup.ffdhe6144:
			case Rebex.Net.NamedGroup.ffdhe8192:
				keyExchangeAlgorithm = Rebex.Net.TlsKeyExchangeAlgorithm.DHE;
				break;
			default:
				keyExchangeAlgorithm = Rebex.Net.TlsKeyExchangeAlgorithm.None;
				break;
			}
			// The key size fills both key slots. The MAC is None and the other sizes are zero
			// because every suite here is an AEAD suite, with no separate MAC key.
			return new Rebex.Net.TlsCipher(bulkCipherAlgorithm, Rebex.Net.TlsMacAlgorithm.None, bulkCipherMode, 0, keySize, keySize, 0, 0, 0, 0, protocol, keyExchangeAlgorithm, Rebex.Net.TlsCipherSuiteId.NULL, Rebex.Security.Certificates.SignatureHashAlgorithm.MD5, false);
		}

		/// <summary>
		/// The informal name of a cipher suite, as the negotiation log shows it.
		/// </summary>
		public static string bghea(Rebex.Net.Tls13.StandardCipherSuite value)
		{
			switch (value)
			{
			case Rebex.Net.Tls13.StandardCipherSuite.TLS_AES_128_GCM_SHA256:
				return "AES with 128-bit key in GCM mode, SHA-256";
			case Rebex.Net.Tls13.StandardCipherSuite.TLS_AES_256_GCM_SHA384:
				return "AES with 256-bit key in GCM mode, SHA-384";
			case Rebex.Net.Tls13.StandardCipherSuite.TLS_CHACHA20_POLY1305_SHA256:
				return "ChaCha20-Poly1305, SHA-256";
			case Rebex.Net.Tls13.StandardCipherSuite.TLS_AES_128_CCM_SHA256:
				return "AES with 128-bit key in CCM mode, SHA-256";
			case Rebex.Net.Tls13.StandardCipherSuite.TLS_AES_128_CCM_8_SHA256:
				return "AES with 128-bit key in CCM-8 mode, SHA-256";
			default:
				return "Unknown";
			}
		}

		/// <summary>
		/// The informal name of a protocol version; any other value prints as "TLS" and four hex
		/// digits.
		/// </summary>
		public static string rrqei(wiwjy value)
		{
			switch (value)
			{
			case wiwjy.xapra:
				return "TLS 1.0";
			case wiwjy.aigko:
				return "TLS 1.1";
			case wiwjy.sdien:
				return "TLS 1.2";
			case wiwjy.vdfqy:
				return "TLS 1.3";
			default:
				return vsbil.yaxws("TLS 0x{0:X4}", (ushort)value);
			}
		}

		/// <summary>
		/// The informal name of a PSK key exchange mode.
		/// </summary>
		public static string cjuhd(Rebex.Net.PskKeyExchangeMode value)
		{
			switch (value)
			{
			case Rebex.Net.PskKeyExchangeMode.psk_ke:
				return "PSK-only";
			case Rebex.Net.PskKeyExchangeMode.psk_dhe_ke:
				return "PSK with (EC)DHE";
			default:
				return vsbil.yaxws("Unknown 0x{0:X4}", (byte)value);
			}
		}

		/// <summary>
		/// The informal name of the key exchange for a group. Null means no key exchange took
		/// place, which differs from a group that is present but not recognised.
		/// </summary>
		public static string pgnew(Rebex.Net.NamedGroup? value)
		{
			if (!value.HasValue)
			{
				return "No key exchange";
			}
			switch (value.GetValueOrDefault())
			{
			case Rebex.Net.NamedGroup.secp256r1:
				return "ECDH with secp256r1";
			case Rebex.Net.NamedGroup.secp384r1:
				return "ECDH with secp384r1";
			case Rebex.Net.NamedGroup.secp521r1:
				return "ECDH with secp521r1";
			case Rebex.Net.NamedGroup.x25519:
				return "ECDH with X25519";
			case Rebex.Net.NamedGroup.x448:
				return "ECDH with X448";
			case Rebex.Net.NamedGroup.ffdhe2048:
				return "Diffie-Hellman with 2048-bit prime";
			case Rebex.Net.NamedGroup.ffdhe3072:
				return "Diffie-Hellman with 3072-bit prime";
			case Rebex.Net.NamedGroup.ffdhe4096:
				return "Diffie-Hellman with 4096-bit prime";
			case Rebex.Net.NamedGroup.ffdhe6144:
				return "Diffie-Hellman with 6144-bit prime";
			case Rebex.Net.NamedGroup.ffdhe8192:
				return "Diffie-Hellman with 8192-bit prime";
			default:
				return vsbil.yaxws("Unknown 0x{0:X4}", (ushort)value.Value);
			}
		}
	}
}
