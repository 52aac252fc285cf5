/*
 * Error raised when handshake extensions are not acceptable: an unsupported value, or an
 * extension type that is not allowed or is given twice.
 */
using System;

namespace galnovex
{
	internal class rhhcr : Exception
	{
		public rhhcr(string message)
			: base(message)
		{
		}

		public rhhcr(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
