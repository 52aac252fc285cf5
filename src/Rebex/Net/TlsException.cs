using System;
using System.Globalization;

namespace Rebex.Net
{
	/// <summary>
	/// Raised when a TLS connection cannot be set up or fails; an alert-carrying failure records the alert
	/// code as the protocol code and reports a protocol error.
	/// </summary>
	internal class TlsException : NetworkSessionException
	{
		/// <summary>
		/// Creates an exception with a message only.
		/// </summary>
		public TlsException(string message) : base(message)
		{
		}

		/// <summary>
		/// Creates an exception that carries an alert of the given level and description.
		/// </summary>
		internal TlsException(galnovex.fsdzm level, galnovex.mdqmh alert, string message, Exception innerException) : base(message, innerException)
		{
			this.Status = NetworkSessionExceptionStatus.ProtocolError;
			this.ProtocolCode = ((int)alert).ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Creates an exception that carries an alert of the given level and description.
		/// </summary>
		internal TlsException(galnovex.fsdzm level, galnovex.mdqmh alert, string message) : this(level, alert, message, null)
		{
		}

		/// <summary>
		/// Creates an exception that carries a fatal alert of the given description.
		/// </summary>
		internal TlsException(galnovex.mdqmh alert, string message) : this(galnovex.fsdzm.hqmvl, alert, message, null)
		{
		}

		/// <summary>
		/// Creates an exception that carries a fatal alert of the given description, with the
		/// general secure-communication message.
		/// </summary>
		internal TlsException(galnovex.mdqmh alert) : this(galnovex.fsdzm.hqmvl, alert, "An exception in secure communication has occurred.", null)
		{
		}

		/// <summary>
		/// Creates an exception that carries a fatal alert of the given description and the
		/// failure that caused it.
		/// </summary>
		internal TlsException(galnovex.mdqmh alert, Exception innerException) : this(galnovex.fsdzm.hqmvl, alert, "An exception in secure communication has occurred.", innerException)
		{
		}

		/// <summary>
		/// The TLS 1.3 engine's exception as the sockets report it: with the alert it carries, or
		/// as a timeout when it wraps one.
		/// </summary>
		internal static TlsException hzbro(Rebex.Net.Tls13.Tls13Exception exception)
		{
			if (exception.Tls13Alert.HasValue)
			{
				galnovex.ztsuh alert = exception.Tls13Alert.Value();
				return new TlsException(galnovex.fsdzm.hqmvl, (galnovex.mdqmh)alert.ejfux, exception.Message, exception);
			}
			if (exception.InnerException is TimeoutException)
			{
				return new TlsException(exception.Message, NetworkSessionExceptionStatus.Timeout, exception);
			}
			return new TlsException(exception.Message, NetworkSessionExceptionStatus.ProtocolError, exception);
		}

		/// <summary>
		/// Creates an exception with the given status.
		/// </summary>
		internal TlsException(string message, NetworkSessionExceptionStatus status, Exception innerException) : base(message, innerException)
		{
			this.Status = status;
		}
	}
}
