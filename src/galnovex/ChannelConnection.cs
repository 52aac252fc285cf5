/*
 * Carries a kgcaa channel with its local and remote endpoints. The constructor only assigns these
 * through the public setters, so null is accepted and each value can be replaced later.
 */
using System.Net;

namespace galnovex
{
	internal class ChannelConnection
	{
		private kgcaa channel;

		private EndPoint localEndPoint;

		private EndPoint remoteEndPoint;

		public kgcaa Channel
		{
			get
			{
				return channel;
			}
			set
			{
				channel = value;
			}
		}

		public EndPoint LocalEndPoint
		{
			get
			{
				return localEndPoint;
			}
			set
			{
				localEndPoint = value;
			}
		}

		public EndPoint RemoteEndPoint
		{
			get
			{
				return remoteEndPoint;
			}
			set
			{
				remoteEndPoint = value;
			}
		}

		public ChannelConnection(kgcaa channel, EndPoint localEndPoint, EndPoint remoteEndPoint)
		{
			Channel = channel;
			LocalEndPoint = localEndPoint;
			RemoteEndPoint = remoteEndPoint;
		}
	}
}
