/*
 * Keeps a pending connection task and a pending endpoint task together as plain settable
 * properties, with no checks on either value.
 */
using System.Net;
using System.Threading.Tasks;

namespace galnovex
{
	internal class ConnectionTasks
	{
		private Task<ChannelConnection> connectionTask;

		private Task<EndPoint> endPointTask;

		public Task<ChannelConnection> ConnectionTask
		{
			get
			{
				return connectionTask;
			}
			set
			{
				connectionTask = value;
			}
		}

		public Task<EndPoint> EndPointTask
		{
			get
			{
				return endPointTask;
			}
			set
			{
				endPointTask = value;
			}
		}
	}
}
