/*
 * A TLS 1.3 handshake failure. A failure caused by a bad message carries the alert to answer it
 * with, whose description becomes the protocol code, and reports a protocol error; a failure that
 * wraps another one can carry its own status.
 */
using System;
using System.Globalization;
using Rebex.Net;

namespace galnovex
{
	internal class lwldr : TlsException
	{
		public lwldr(string message)
			: base(message)
		{
		}

		public lwldr(string message, Exception innerException)
			: base(message, NetworkSessionExceptionStatus.UnclassifiableError, innerException)
		{
		}

		public lwldr(string message, Exception innerException, NetworkSessionExceptionStatus status)
			: base(message, status, innerException)
		{
		}

		public lwldr(string message, ztsuh alert)
			: base(message, NetworkSessionExceptionStatus.ProtocolError, null)
		{
			if (alert == null)
			{
				throw new ArgumentNullException("alert");
			}
			ProtocolCode = ((int)alert.ejfux).ToString(CultureInfo.InvariantCulture);
		}
	}
}
