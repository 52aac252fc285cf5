/*
 * Names and range checks for the TLS enumerations, as the log and error texts show them: hsnpp
 * names a handshake message type and nxfhq rejects a value that is no message type; jcvkm names
 * an extension type and fuijb tells whether it is one of the known types; selnr tells whether a
 * server name type is supported; tjpwg and xbygd check a record content type and vukef names it;
 * aifaq tells whether a record version is one of TLS 1.0 to 1.3.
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
	}
}
