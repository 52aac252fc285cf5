using System;
using Rebex.Net.Tls13.AlertProtocol;

namespace galnovex
{
	/// <summary>
	/// A handshake error: a message, the alert description to send for it, an optional exception
	/// and whether the error is fatal for the connection.
	/// </summary>
	internal sealed class wahgh
	{
		private readonly string m_message;
		private readonly rhmoy<ztsuh> m_alert;
		private readonly rhmoy<Exception> m_exception;
		private readonly bool m_fatal;

		public wahgh(string message, rhmoy<Exception> exception, bool fatal)
			: this(message, AlertDescription.InternalError, exception, fatal)
		{
		}

		public wahgh(string message, AlertDescription description, rhmoy<Exception> exception, bool fatal)
			: this(message, new ztsuh(nalwt.Fatal, description), exception, fatal)
		{
		}

		/// <summary>An error that sends the given alert and ends the connection.</summary>
		public wahgh(ztsuh alert)
			: this(alert, rhmoy<Exception>.tlfzp, true)
		{
		}

		/// <summary>An error with an optional alert to send and an optional exception; the message
		/// is taken from the exception, else from the alert.</summary>
		public wahgh(rhmoy<ztsuh> alert, rhmoy<Exception> exception, bool fatal)
			: this(exception.hwmbj ? exception.ybkkv().Message : alert.mqypa<string>(a => a.dskxd(), () => string.Empty), alert, exception, fatal)
		{
		}

		private wahgh(string message, rhmoy<ztsuh> alert, rhmoy<Exception> exception, bool fatal)
		{
			m_message = message ?? string.Empty;
			m_alert = alert;
			m_exception = exception;
			m_fatal = fatal;
		}

		/// <summary>The error message.</summary>
		public string tvmav
		{
			get { return m_message; }
		}

		/// <summary>The alert that reports this error to the peer, if any.</summary>
		public rhmoy<ztsuh> eoszc
		{
			get { return m_alert; }
		}

		/// <summary>The exception that caused the error, if any.</summary>
		public rhmoy<Exception> nuzcm
		{
			get { return m_exception; }
		}

		/// <summary>Whether the error ends the connection.</summary>
		public bool zqwfo
		{
			get { return m_fatal; }
		}

		private static wahgh Fatal(string message, AlertDescription description)
		{
			return new wahgh(message, description, rhmoy<Exception>.tlfzp, true);
		}

		/// <summary>An internal error, optionally caused by an exception.</summary>
		public static wahgh ykhtn(rhmoy<Exception> exception)
		{
			string message = exception.hwmbj ? exception.ybkkv().Message : "Internal error.";
			return new wahgh(message, AlertDescription.InternalError, exception, true);
		}

		/// <summary>An illegal_parameter error.</summary>
		public static wahgh hxvta(string message)
		{
			return Fatal(message, AlertDescription.IllegalParameter);
		}

		/// <summary>An unexpected_message error.</summary>
		public static wahgh kykcu(string message)
		{
			return Fatal(message, AlertDescription.Unexpected_Message);
		}

		/// <summary>A decrypt_error error (bad signature or verify data).</summary>
		public static wahgh ylkrr(string message)
		{
			return Fatal(message, AlertDescription.DecryptError);
		}

		/// <summary>A bad_certificate error.</summary>
		public static wahgh yyfpt(string message)
		{
			return Fatal(message, AlertDescription.BadCertificate);
		}

		/// <summary>A bad_record_mac error: a record failed to decrypt.</summary>
		public static wahgh zzkwx(Exception exception)
		{
			return vkxwy("Record decryption failed.", AlertDescription.BadRecordMac, exception);
		}

		/// <summary>A record_overflow error.</summary>
		public static wahgh fxxqn(string message)
		{
			return Fatal(message, AlertDescription.RecordOverflow);
		}

		/// <summary>A certificate_required error.</summary>
		public static wahgh dxadu(string message)
		{
			return Fatal(message, AlertDescription.CertificateRequired);
		}

		/// <summary>A missing_extension error.</summary>
		public static wahgh dduhd(string message)
		{
			return Fatal(message, AlertDescription.MissingExtension);
		}

		/// <summary>A handshake_failure error.</summary>
		public static wahgh yxzma(string message)
		{
			return Fatal(message, AlertDescription.HandshakeFailure);
		}

		/// <summary>An error with the given alert description, optionally caused by an exception.</summary>
		public static wahgh vkxwy(string message, AlertDescription description, Exception exception)
		{
			return new wahgh(message, description, exception == null ? rhmoy<Exception>.tlfzp : new rhmoy<Exception>(exception), true);
		}

		public override string ToString()
		{
			return m_alert.mqypa<string>(a => a.ejfux + ": " + m_message, () => m_message);
		}
	}
}
