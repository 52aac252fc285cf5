/*
 * What a TLS 1.3 socket core (gkjaa) is built from: the plain channel, the socket under it, the
 * connection factory and the public socket that owns the core.
 */
using Rebex.Net;

namespace galnovex
{
	internal class hvvlu
	{
		private readonly kgcaa channel;
		private readonly ISocket socket;
		private readonly nvtqt factory;
		private readonly TlsSocket owner;

		public hvvlu(kgcaa channel, ISocket socket, nvtqt factory, TlsSocket owner)
		{
			this.channel = channel;
			this.socket = socket;
			this.factory = factory;
			this.owner = owner;
		}

		/// <summary>
		/// The plain channel over the socket.
		/// </summary>
		public kgcaa kezvi
		{
			get { return channel; }
		}

		public ISocket dixdp
		{
			get { return socket; }
		}

		/// <summary>
		/// Builds the TLS 1.3 connection over kezvi.
		/// </summary>
		public nvtqt uxfli
		{
			get { return factory; }
		}

		/// <summary>
		/// The public socket that owns the core; null makes the core create and own one.
		/// </summary>
		public TlsSocket epepg
		{
			get { return owner; }
		}
	}
}
