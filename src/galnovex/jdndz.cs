/*
 * Finds the framework Socket under a Rebex.Net.ISocket, so the TLS sockets can set its separate
 * receive and send time-outs.
 */
using System.Net.Sockets;
using Rebex.Net;

namespace galnovex
{
	internal static class jdndz
	{
		/// <summary>
		/// What is known of a socket's framework Socket.
		/// </summary>
		internal struct cjwvp
		{
			private readonly rhmoy<Socket> socket;

			public cjwvp(rhmoy<Socket> socket)
			{
				this.socket = socket;
			}

			/// <summary>
			/// The framework Socket, empty when the socket has none that can be reached.
			/// </summary>
			public rhmoy<Socket> qlzcc
			{
				get { return socket; }
			}
		}

		/// <summary>
		/// Looks through a plain socket wrapper (ilcdr) and through a TLS core (nrtyp).
		/// </summary>
		public static cjwvp bgjsr(ISocket socket)
		{
			Socket found = null;
			ilcdr plain = socket as ilcdr;
			if (plain != null)
			{
				found = plain.ierwz;
			}
			else
			{
				nrtyp secured = socket as nrtyp;
				if (secured != null)
				{
					found = secured.cmyaw;
				}
			}
			return new cjwvp(found != null ? (rhmoy<Socket>)found : rhmoy<Socket>.tlfzp);
		}
	}
}
