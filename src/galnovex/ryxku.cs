/*
 * Names and range checks for the TLS enumerations, as the log and error texts show them. Only
 * the handshake message type is covered here: hsnpp names it and nxfhq rejects a value that is
 * no message type.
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
	}
}
