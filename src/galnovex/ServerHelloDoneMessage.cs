/*
 * Represents the message ending the server's greeting, which has only its four-byte header and no
 * body, so the parsing constructor reads nothing.
 */
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;
using Rebex.Net;

namespace galnovex
{
	internal class ServerHelloDoneMessage : TlsHandshakeMessage
	{
		public override int gzqss
		{
			get
			{
				return 4;
			}
		}

		public override void irclw(byte[] p0, int p1)
		{
			base.irclw(p0, p1);
		}

		public ServerHelloDoneMessage(byte[] p0, int p1, int p2)
			: base(nuqfi.lilxh)
		{
		}

		public ServerHelloDoneMessage()
			: base(nuqfi.lilxh)
		{
		}
	}
}
