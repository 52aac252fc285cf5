/*
 * Presents bytes already taken from a connection as if they were still unread. Receives return
 * data from the prefix segment first, and only once it is used up do they go to the inner channel.
 * Sends, shutdown and dispose go straight to the inner channel.
 */
using System;
using System.Threading.Tasks;
using galnovex;

namespace Rebex.TinyWebServer
{
	class PrefixedTcpChannel : kgcaa
	{
		private readonly kgcaa innerChannel;
		private ArraySegment<byte> prefix;

		public PrefixedTcpChannel(kgcaa channel, ArraySegment<byte> data)
		{
			innerChannel = channel;
			prefix = data;
		}

		public void Dispose()
		{
			innerChannel.Dispose();
		}

		public Task DisposeAsync()
		{
			return innerChannel.DisposeAsync();
		}

		public Task<int> ReceiveAsync(ArraySegment<byte> data)
		{
			if (prefix.Count > 0)
			{
				// A receive never mixes prefix bytes with inner-channel bytes. With 10 prefix
				// bytes and a 4-byte buffer it copies 4, leaves 6 in the prefix and returns a
				// completed task without touching the inner channel.
				int count = Math.Min(prefix.Count, data.Count);
				Array.Copy(prefix.Array, prefix.Offset, data.Array, data.Offset, count);
				prefix = new ArraySegment<byte>(prefix.Array, prefix.Offset + count, prefix.Count - count);
				return TaskUtility.FromResult(count);
			}

			// read from inner channel
			return innerChannel.ReceiveAsync(data);
		}

		public Task<int> SendAsync(ArraySegment<byte> data)
		{
			return innerChannel.SendAsync(data);
		}

		public Task ShutdownAsync()
		{
			return innerChannel.ShutdownAsync();
		}
	}
}
