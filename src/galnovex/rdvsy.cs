/*
 * Receives from and sends to a plain channel with a time-out in milliseconds (-1 or 0 waits
 * forever); a time-out ends in TimeoutException.
 */
using System;
using System.Threading.Tasks;

namespace galnovex
{
	internal static class rdvsy
	{
		/// <summary>
		/// Receives into the buffer; completes with the number of bytes received (0 once the
		/// peer has closed).
		/// </summary>
		public static async Task<int> nmbuf(dycni channel, ArraySegment<byte> buffer, int timeout)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			Task<int> receive = channel.ReceiveAsync(buffer);
			await WaitAsync(receive, timeout).ConfigureAwait(false);
			return await receive.ConfigureAwait(false);
		}

		/// <summary>
		/// Sends the whole buffer.
		/// </summary>
		public static async Task rdkyv(aqdlw channel, ArraySegment<byte> buffer, int timeout)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			int offset = buffer.Offset;
			int count = buffer.Count;
			while (count > 0)
			{
				Task<int> send = channel.SendAsync(new ArraySegment<byte>(buffer.Array, offset, count));
				await WaitAsync(send, timeout).ConfigureAwait(false);
				int sent = await send.ConfigureAwait(false);
				if (sent <= 0)
					throw new InvalidOperationException("The channel accepted no data.");
				offset += sent;
				count -= sent;
			}
		}

		private static async Task WaitAsync(Task task, int timeout)
		{
			if (timeout <= 0 || task.IsCompleted)
				return;

			if (await Task.WhenAny(task, Task.Delay(timeout)).ConfigureAwait(false) != task)
				throw new TimeoutException("The operation was not completed within the specified time limit.");
		}
	}
}
