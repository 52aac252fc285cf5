using System;
using Rebex.Net.Tls13.AlertProtocol;

namespace galnovex
{
	/// <summary>
	/// A TLS alert: its level, its description and its source (raised here, or received from the
	/// peer). Two alerts are equal when all three match.
	/// </summary>
	internal sealed class ztsuh : IEquatable<ztsuh>
	{
		private readonly nalwt m_level;
		private readonly AlertDescription m_description;
		private readonly scpah m_source;

		/// <summary>An alert raised here (source jyrzc).</summary>
		public ztsuh(nalwt level, AlertDescription description)
			: this(level, description, scpah.jyrzc)
		{
		}

		/// <summary>An alert from the given source; sekip (no source) is refused, so every alert
		/// is either local or remote.</summary>
		public ztsuh(nalwt level, AlertDescription description, scpah source)
		{
			if (source != scpah.jyrzc && source != scpah.rqppc)
			{
				throw new ArgumentException("An alert is either raised here or received from the peer.", "source");
			}
			m_level = level;
			m_description = description;
			m_source = source;
		}

		/// <summary>The alert level.</summary>
		public nalwt cfeiv
		{
			get { return m_level; }
		}

		/// <summary>The alert description.</summary>
		public AlertDescription ejfux
		{
			get { return m_description; }
		}

		/// <summary>The RFC 8446 name of the description (section 6), or its code when the code
		/// has no name there.</summary>
		public string kxpxf()
		{
			switch (m_description)
			{
				case AlertDescription.CloseNotify: return "close_notify";
				case AlertDescription.Unexpected_Message: return "unexpected_message";
				case AlertDescription.BadRecordMac: return "bad_record_mac";
				case AlertDescription.RecordOverflow: return "record_overflow";
				case AlertDescription.HandshakeFailure: return "handshake_failure";
				case AlertDescription.BadCertificate: return "bad_certificate";
				case AlertDescription.UnsupportedCertificate: return "unsupported_certificate";
				case AlertDescription.CertificateRevoked: return "certificate_revoked";
				case AlertDescription.CertificateExpired: return "certificate_expired";
				case AlertDescription.CertificateUnknown: return "certificate_unknown";
				case AlertDescription.IllegalParameter: return "illegal_parameter";
				case AlertDescription.UnknownCa: return "unknown_ca";
				case AlertDescription.AccessDenied: return "access_denied";
				case AlertDescription.DecodeError: return "decode_error";
				case AlertDescription.DecryptError: return "decrypt_error";
				case AlertDescription.ProtocolVersion: return "protocol_version";
				case AlertDescription.InsufficientSecurity: return "insufficient_security";
				case AlertDescription.InternalError: return "internal_error";
				case AlertDescription.InappropriateFallback: return "inappropriate_fallback";
				case AlertDescription.UserCanceled: return "user_canceled";
				case AlertDescription.MissingExtension: return "missing_extension";
				case AlertDescription.UnsupportedExtension: return "unsupported_extension";
				case AlertDescription.UnrecognizedName: return "unrecognized_name";
				case AlertDescription.BadCertificateStatusResponse: return "bad_certificate_status_response";
				case AlertDescription.UnknownPskIdentity: return "unknown_psk_identity";
				case AlertDescription.CertificateRequired: return "certificate_required";
				case AlertDescription.NoApplicationProtocol: return "no_application_protocol";
				default: return ((byte)m_description).ToString(System.Globalization.CultureInfo.InvariantCulture);
			}
		}

		/// <summary>A text that names the alert, its level and its source.</summary>
		public string dskxd()
		{
			return string.Format("Alert:{0} (Level:{1}, Source:{2}).", kxpxf(), LevelName(m_level), SourceName(m_source));
		}

		public bool Equals(ztsuh other)
		{
			if (other == null)
			{
				return false;
			}
			if ((object)this == other)
			{
				return true;
			}
			return m_level == other.m_level && m_description == other.m_description && m_source == other.m_source;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as ztsuh);
		}

		public override int GetHashCode()
		{
			return (((int)m_level * 397) ^ (int)m_description) ^ (int)m_source;
		}

		public override string ToString()
		{
			return string.Format("Alert:{0}, Level:{1}, Source:{2}", kxpxf(), LevelName(m_level), SourceName(m_source));
		}

		private static string LevelName(nalwt level)
		{
			switch (level)
			{
				case nalwt.Warning: return "warning";
				case nalwt.Fatal: return "fatal";
				default: return ((byte)level).ToString(System.Globalization.CultureInfo.InvariantCulture);
			}
		}

		private static string SourceName(scpah source)
		{
			return source == scpah.rqppc ? "remote" : "local";
		}
	}
}
