using System;
using System.Globalization;

namespace Rebex.Net
{
	/// <summary>
	/// Raised when an SSH message cannot be read or the connection fails; a failure with a
	/// disconnect reason (galnovex.msxzs) records that reason as the protocol code and reports a
	/// protocol error.
	/// </summary>
	internal class SshException : NetworkSessionException
	{
		/// <summary>
		/// Creates an exception with a message only.
		/// </summary>
		public SshException(string message) : base(message)
		{
		}

		/// <summary>
		/// Creates an exception that carries a disconnect reason.
		/// </summary>
		internal SshException(galnovex.msxzs reason, string message, Exception innerException) : base(message, innerException)
		{
			this.Status = NetworkSessionExceptionStatus.ProtocolError;
			this.ProtocolCode = ((int)reason).ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Creates an exception that carries a disconnect reason.
		/// </summary>
		internal SshException(galnovex.msxzs reason, string message) : this(reason, message, null)
		{
		}
	}
}
