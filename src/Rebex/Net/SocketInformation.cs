/*
 * Information about the socket a socket object actually uses underneath.
 */
using System;

namespace Rebex.Net
{
	/// <summary>
	/// Information pertaining to the actual socket used by a socket object.
	/// </summary>
	public class SocketInformation
	{
		private readonly ISocket socket;

		internal SocketInformation(ISocket socket)
		{
			if (socket == null)
				throw new ArgumentNullException("socket");

			this.socket = socket;
		}
	}
}
