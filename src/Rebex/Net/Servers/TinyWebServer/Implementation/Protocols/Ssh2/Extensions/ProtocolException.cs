using System;

namespace Rebex.Net.Servers.TinyWebServer.Implementation.Protocols.Ssh2.Extensions
{
	/// <summary>
	/// Thrown when received protocol data is malformed.
	/// </summary>
	internal class ProtocolException : Exception
	{
		public ProtocolException(string message)
			: base(message)
		{
		}
	}
}
