/*
 * The socket that the legacy TLS socket (mbbuk) wraps when it is given a framework Socket, or
 * none: a plain socket over it (ilcdr) under the name that socket uses.
 */
using System.Net.Sockets;

namespace Rebex.Net
{
	internal class ProxySocket : galnovex.ilcdr
	{
		public ProxySocket()
		{
		}

		public ProxySocket(Socket socket)
			: base(socket)
		{
		}
	}
}
