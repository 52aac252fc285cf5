using System;
using galnovex;

namespace Rebex.Net.Tls13
{
	/// <summary>
	/// Raised when a TLS 1.3 connection fails; may carry the alert that reports the failure.
	/// </summary>
	internal class Tls13Exception : Exception
	{
		private readonly rhmoy<ztsuh> m_alert;

		public Tls13Exception(string message)
			: this(message, null, rhmoy<ztsuh>.tlfzp)
		{
		}

		public Tls13Exception(string message, Exception innerException, rhmoy<ztsuh> alert)
			: base(message, innerException)
		{
			m_alert = alert;
		}

		/// <summary>The alert that reports this failure, if any.</summary>
		public rhmoy<ztsuh> Tls13Alert
		{
			get { return m_alert; }
		}

		/// <summary>
		/// Returns a TLS 1.3 exception as it is; wraps any other exception in one that keeps its
		/// message and holds it as the inner exception.
		/// </summary>
		public static Exception CreateGeneralTls13Exception(Exception exception)
		{
			if (exception == null)
			{
				throw new ArgumentNullException("exception");
			}
			if (exception is Tls13Exception)
			{
				return exception;
			}
			return new Tls13Exception(exception.Message, exception, rhmoy<ztsuh>.tlfzp);
		}

		/// <summary>
		/// A TLS 1.3 exception with the given message, inner exception and alert.
		/// </summary>
		public static Exception CreateGeneralTls13Exception(string message, Exception innerException, rhmoy<ztsuh> alert)
		{
			return new Tls13Exception(message, innerException, alert);
		}

		/// <summary>
		/// A TLS 1.3 exception reporting a timeout, holding the exception that timed out.
		/// </summary>
		public static Exception CreateTimeoutTls13Exception(Exception exception)
		{
			if (exception == null)
			{
				throw new ArgumentNullException("exception");
			}
			return new Tls13Exception("Timeout exceeded: " + exception.Message, exception, rhmoy<ztsuh>.tlfzp);
		}

		/// <summary>
		/// Returns a TLS 1.3 exception as it is; a timeout becomes a timeout exception and any
		/// other exception a general one.
		/// </summary>
		public static Exception WrapAsTls13Exception(Exception exception)
		{
			if (exception == null)
			{
				throw new ArgumentNullException("exception");
			}
			if (exception is Tls13Exception)
			{
				return exception;
			}
			if (pgkzp.kwomh(exception))
			{
				return CreateTimeoutTls13Exception(exception);
			}
			return CreateGeneralTls13Exception(exception);
		}
	}
}
