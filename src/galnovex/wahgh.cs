using System;
using Rebex.Net.Tls13.AlertProtocol;

namespace galnovex
{
	/// <summary>
	/// A handshake error: a message, the alert that reports it, an optional exception, whether the
	/// peer needs no alert for it (cqhom) and an optional value attached by fgekb.
	/// </summary>
	internal sealed class wahgh
	{
		private readonly string m_message;
		private readonly rhmoy<ztsuh> m_alert;
		private readonly rhmoy<Exception> m_exception;
		private readonly bool m_noAlertToPeer;
		private readonly rhmoy<object> m_context;

		/// <summary>An error raised here; its fatal alert with the given description goes to the
		/// peer.</summary>
		private wahgh(string message, AlertDescription description, rhmoy<Exception> exception)
			: this(message, new ztsuh(nalwt.Fatal, description), exception, false, rhmoy<object>.tlfzp)
		{
		}

		/// <summary>An error that is the given alert itself, to be sent to the peer: the
		/// close_notify that ends the session, or the answer to an alert the peer sent.</summary>
		public wahgh(ztsuh alert)
			: this(alert, rhmoy<Exception>.tlfzp, false)
		{
		}

		/// <summary>An error with an optional alert and an optional exception; the message is taken
		/// from the exception, else from the alert. noAlertToPeer is set for errors the peer must
		/// not be answered for (its own alert, a closed connection, a fallback).</summary>
		public wahgh(rhmoy<ztsuh> alert, rhmoy<Exception> exception, bool noAlertToPeer)
			: this(exception.HasValue ? exception.Value().Message : alert.mqypa<string>(a => a.dskxd(), () => string.Empty), alert, exception, noAlertToPeer, rhmoy<object>.tlfzp)
		{
		}

		private wahgh(string message, rhmoy<ztsuh> alert, rhmoy<Exception> exception, bool noAlertToPeer, rhmoy<object> context)
		{
			m_message = message ?? string.Empty;
			m_alert = alert;
			m_exception = exception;
			m_noAlertToPeer = noAlertToPeer;
			m_context = context;
		}

		/// <summary>The error message.</summary>
		public string tvmav
		{
			get { return m_message; }
		}

		/// <summary>The alert of this error, if any: the one to send to the peer, or the one the
		/// peer sent.</summary>
		public rhmoy<ztsuh> eoszc
		{
			get { return m_alert; }
		}

		/// <summary>The exception that caused the error, if any.</summary>
		public rhmoy<Exception> ohvti
		{
			get { return m_exception; }
		}

		/// <summary>Whether the peer needs no alert for this error: set when the error is the
		/// peer's own alert, a closed connection or a switch to the legacy path.</summary>
		public bool cqhom
		{
			get { return m_noAlertToPeer; }
		}

		/// <summary>Whether the error has a cause to report: an alert or an exception. The send
		/// step logs and answers only such errors.</summary>
		public bool kftcb()
		{
			return m_alert.HasValue || m_exception.HasValue;
		}

		/// <summary>The same error with the given value attached (the record reader attaches the
		/// bytes that follow a record it failed on).</summary>
		public wahgh fgekb(object context)
		{
			return new wahgh(m_message, m_alert, m_exception, m_noAlertToPeer, new rhmoy<object>(context));
		}

		private static wahgh Fatal(string message, AlertDescription description)
		{
			return new wahgh(message, description, rhmoy<Exception>.tlfzp);
		}

		/// <summary>An error caused by the given exception, with no alert of its own; the alert for
		/// the peer is later taken from the exception.</summary>
		public static implicit operator wahgh(Exception exception)
		{
			return new wahgh(rhmoy<ztsuh>.tlfzp, (rhmoy<Exception>)exception, false);
		}

		/// <summary>An internal error, optionally caused by an exception.</summary>
		public static wahgh ykhtn(rhmoy<Exception> exception)
		{
			string message = exception.HasValue ? exception.Value().Message : "Internal error.";
			return new wahgh(message, AlertDescription.InternalError, exception);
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
			return new wahgh(message, description, exception == null ? rhmoy<Exception>.tlfzp : new rhmoy<Exception>(exception));
		}

		public override string ToString()
		{
			return m_alert.mqypa<string>(a => a.ejfux + ": " + m_message, () => m_message);
		}
	}
}
