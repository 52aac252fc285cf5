/*
 * Extension methods on the send and receive channel interfaces, in two kinds. Some loop until a
 * whole buffer is sent or filled. Others wrap a single channel call with a time-out, a
 * cancellation token, or both. Each public overload checks the channel for null, starts the
 * underlying channel task and then hands it to a time-out wait of dndzk or to its
 * cancellation-only wait. The OrDispose variants add a continuation through
 * chceu.tkksy/bulpk that looks at the finished task and disposes the channel when it faulted
 * with a TimeoutException. Every whole-buffer send ends in ProcessAsync, which moves the segment
 * forward after each partial send and checks the token between sends.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using galnovex;

namespace Rebex.TinyWebServer
{
	/// <summary>
	/// This class provides additional methods that can be used for sending and receiving data over a channel.
	/// Contains only async-await-enabled methods. 
	/// </summary>
	static class TcpTlsExtensions
	{
		/// <summary>
		/// Asynchronously receives data from a channel.
		/// Keeps reading until the specified amount of bytes is received.
		/// </summary>
		/// <param name="channel">Channel to receive from</param>
		/// <param name="data">The segment to use for storing data</param>
		/// <returns>A task that represents the asynchronous read operation</returns>
		public static async Task ReceiveAllAsync(this dycni channel, twqcv<byte> data)
		{
			// gather data of exactly the specified requested size
			int count = data.Count;
			// count holds the bytes still missing and the loop ends only when it reaches zero, so
			// an empty segment completes at once without calling the channel.
			while (count > 0)
			{
				// data.Count - count is the number of bytes already filled, so each receive writes
				// into the unfilled tail. With Count 8 and a first receive of 3, count drops to 5
				// and the next call writes from the fourth byte on. A receive may return fewer
				// bytes than asked, which is why one call is not enough.
				int received = await channel.ReceiveAsync((ArraySegment<byte>)data.xbhle(data.Count - count)).ConfigureAwait(continueOnCapturedContext: false);
				// A receive of nothing means the peer has closed; the missing bytes never come.
				if (received <= 0)
					throw new InvalidOperationException("The channel was closed before all data was received.");
				count -= received;
			}
		}

		/// <summary>
		/// Asynchronously sends all data to a channel.
		/// </summary>
		/// <param name="channel">Channel to send to</param>
		/// <param name="data">The segment holding the data to send</param>
		/// <returns>A task that represents the asynchronous send operation</returns>
		public static Task SendAllAsync(this aqdlw channel, twqcv<byte> data)
		{
			// Goes through the cancellation-token overload with CancellationToken.None, so the
			// token check in ProcessAsync never fires and only a channel failure ends the send.
			// The null checks of that overload also cover this one.
			return SendAllAsync(channel, (ArraySegment<byte>)data, CancellationToken.None);
		}

		/// <summary>
		/// Asynchronously sends all data to a channel
		/// with a specified time-out.
		/// </summary>
		/// <param name="channel">Channel to send to</param>
		/// <param name="data">The segment holding the data to send</param>
		/// <param name="timeout">Time-out value in milliseconds</param>
		/// <exception cref="TimeoutException">Exception that is fired when a time-out occurs.</exception>
		/// <returns>A task that represents the asynchronous send operation</returns>
		public static Task SendAllAsync(this aqdlw channel, twqcv<byte> data, int timeout)
		{
			// Checked here so a null channel throws ArgumentNullException directly from this call.
			if (channel == null)
				throw new ArgumentNullException("channel");

			// The send is started first and then handed to dndzk.nckzh. For example, 2000 becomes
			// TimeSpan.FromMilliseconds(2000), two seconds. No token is involved, so only the
			// time-out or a channel failure stops the operation.
			return dndzk.nckzh(SendAllAsync(channel, data), TimeSpan.FromMilliseconds(timeout));
		}

		/// <summary>
		/// Asynchronously sends all data to a channel
		/// with a specified time-out.
		/// </summary>
		/// <param name="channel">Channel to send to</param>
		/// <param name="data">The segment holding the data to send</param>
		/// <param name="timeSpan">Time-out value as a TimeSpan object</param>
		/// <exception cref="TimeoutException">Exception that is fired when a time-out occurs.</exception>
		/// <returns>A task that represents the asynchronous send operation</returns>
		public static Task SendAllAsync(this aqdlw channel, twqcv<byte> data, TimeSpan timeSpan)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			// Same path as the millisecond overload, with the time-out already given as a
			// TimeSpan.
			return dndzk.nckzh(SendAllAsync(channel, data), timeSpan);
		}

		/// <summary>
		/// Asynchronously sends all data to a channel
		/// with a cancellation token support.
		/// </summary>
		/// <param name="channel">Channel to send to</param>
		/// <param name="data">The array segment holding the data to send</param>
		/// <param name="cancellationToken">Cancellation token to cancel the operation</param>
		/// <returns>A task that represents the asynchronous send operation</returns>
		public static Task SendAllAsync(this aqdlw channel, ArraySegment<byte> data, CancellationToken cancellationToken)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			// A default ArraySegment has a null Array, so such a segment is rejected before
			// ProcessAsync would try to send from it.
			if (data.Array == null)
				throw new ArgumentException("Array cannot be null.", "data");

			// ProcessAsync sees the token between partial sends. The task it returns is then
			// passed to dndzk.ozjvu with the same token.
			return dndzk.ozjvu(ProcessAsync(channel, (twqcv<byte>)data, cancellationToken), cancellationToken);
		}

		/// <summary>
		/// Asynchronously sends all data to a channel
		/// with a time-out and cancellation token support.
		/// </summary>
		/// <param name="channel">Channel to send to</param>
		/// <param name="data">The segment holding the data to send</param>
		/// <param name="timeSpan">Time-out value as a TimeSpan object</param>
		/// <param name="cancellationToken">Cancellation token to cancel the operation</param>
		/// <exception cref="TimeoutException">Exception that is fired when a time-out occurs.</exception>
		/// <returns>A task that represents the asynchronous send operation</returns>
		public static Task SendAllAsync(this aqdlw channel, twqcv<byte> data, TimeSpan timeSpan, CancellationToken cancellationToken)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			// The token reaches both ProcessAsync, through the inner overload, and the dndzk wait,
			// so the outer wait observes it as well as the send loop.
			return dndzk.cbqrw(SendAllAsync(channel, (ArraySegment<byte>)data, cancellationToken), timeSpan, cancellationToken);
		}

		/// <summary>
		/// Asynchronously sends all data to a channel
		/// with a time-out and cancellation token support.
		/// </summary>
		/// <param name="channel">Channel to send to</param>
		/// <param name="data">The segment holding the data to send</param>
		/// <param name="timeout">Time-out value in milliseconds</param>
		/// <param name="cancellationToken">Cancellation token to cancel the operation</param>
		/// <exception cref="TimeoutException">Exception that is fired when a time-out occurs.</exception>
		/// <returns>A task that represents the asynchronous send operation</returns>
		public static Task SendAllAsync(this aqdlw channel, twqcv<byte> data, int timeout, CancellationToken cancellationToken)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			// Millisecond form of the overload above. For example, 500 becomes a half-second
			// TimeSpan before entering the same call chain.
			return dndzk.cbqrw(SendAllAsync(channel, (ArraySegment<byte>)data, cancellationToken), TimeSpan.FromMilliseconds(timeout), cancellationToken);
		}

		/// <summary>
		/// Asynchronously sends all data to a channel
		/// with a time-out and cancellation token support.
		/// Disposes the channel when a time-out occurs.
		/// </summary>
		/// <param name="channel">Channel to send to</param>
		/// <param name="data">The array segment holding the data to send</param>
		/// <param name="timeout">Time-out value in milliseconds</param>
		/// <param name="cancellationToken">Cancellation token to cancel the operation</param>
		/// <exception cref="TimeoutException">Exception that is fired when a time-out occurs.</exception>
		/// <returns>A task that represents the asynchronous send operation</returns>
		public static Task SendAllOrDisposeAsync(this aqdlw channel, ArraySegment<byte> data, int timeout, CancellationToken cancellationToken)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			// The send, wrapped in the time-out, is followed by HandleResultAction, which disposes
			// the channel only if the finished task faulted with a TimeoutException. A
			// cancellation or any other fault leaves the channel open. After a time-out the caller
			// has to treat the channel as closed.
			return chceu.tkksy(dndzk.cbqrw(SendAllAsync(channel, data, cancellationToken), TimeSpan.FromMilliseconds(timeout), cancellationToken),
				task => HandleResultAction(channel, task));
		}

		/// <summary>
		/// Asynchronously sends all data to a channel
		/// with a time-out and cancellation token support.
		/// Disposes the channel when a time-out occurs.
		/// </summary>
		/// <param name="channel">Channel to send to</param>
		/// <param name="data">The array segment holding the data to send</param>
		/// <param name="timeSpan">Time-out value as a TimeSpan object</param>
		/// <param name="cancellationToken">Cancellation token to cancel the operation</param>
		/// <exception cref="TimeoutException">Exception that is fired when a time-out occurs.</exception>
		/// <returns>A task that represents the asynchronous send operation</returns>
		public static Task SendAllOrDisposeAsync(this aqdlw channel, ArraySegment<byte> data, TimeSpan timeSpan, CancellationToken cancellationToken)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			// TimeSpan form of the previous overload, with the same dispose-on-time-out
			// continuation.
			return chceu.tkksy(dndzk.cbqrw(SendAllAsync(channel, data, cancellationToken), timeSpan, cancellationToken),
				task => HandleResultAction(channel, task));
		}

		/// <summary>
		/// Asynchronously sends all data to a channel
		/// with a specified time-out.
		/// Disposes the channel when a time-out occurs.
		/// </summary>
		/// <param name="channel">Channel to send to</param>
		/// <param name="data">The array segment holding the data to send</param>
		/// <param name="timeSpan">Time-out value as a TimeSpan object</param>
		/// <exception cref="TimeoutException">Exception that is fired when a time-out occurs.</exception>
		/// <returns>A task that represents the asynchronous send operation</returns>
		public static Task SendAllOrDisposeAsync(this aqdlw channel, ArraySegment<byte> data, TimeSpan timeSpan)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			// The ArraySegment is converted to a twqcv to reach the token-less overload,
			// which converts it back and passes CancellationToken.None. Nothing here can cancel;
			// only the time-out or a fault ends the send.
			return chceu.tkksy(dndzk.nckzh(SendAllAsync(channel, (twqcv<byte>)data), timeSpan),
				task => HandleResultAction(channel, task));
		}

		/// <summary>
		/// Asynchronously sends all data to a channel
		/// with a specified time-out in ms.
		/// Disposes the channel when a time-out occurs.
		/// </summary>
		/// <param name="channel">Channel to send to</param>
		/// <param name="data">The array segment holding the data to send</param>
		/// <param name="timeout">Time-out value in milliseconds</param>
		/// <exception cref="TimeoutException">Exception that is fired when a time-out occurs.</exception>
		/// <returns>A task that represents the asynchronous send operation</returns>
		public static Task SendAllOrDisposeAsync(this aqdlw channel, ArraySegment<byte> data, int timeout)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			// Millisecond form of the overload above, converted with TimeSpan.FromMilliseconds
			// before the same dispose-on-time-out chain.
			return chceu.tkksy(dndzk.nckzh(SendAllAsync(channel, (twqcv<byte>)data), TimeSpan.FromMilliseconds(timeout)),
				task => HandleResultAction(channel, task));
		}

		/// <summary>
		/// Asynchronously receives data from a channel with a timeout in ms.
		/// </summary>
		/// <param name="channel">Channel to receive from</param>
		/// <param name="data">The array segment to use for storing data</param>
		/// <param name="timeout">Time-out value in milliseconds</param>
		/// <exception cref="TimeoutException">Exception that is fired when a time-out occurs.</exception>
		/// <returns>a positive number of bytes read or a zero if the connection has been closed</returns>
		public static Task<int> ReceiveAsync(this dycni channel, ArraySegment<byte> data, int timeout)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			// A single receive. The result is whatever one ReceiveAsync returns, which may be less
			// than data.Count; this does not fill the buffer the way ReceiveAllAsync does.
			return dndzk.wepvd(channel.ReceiveAsync(data), TimeSpan.FromMilliseconds(timeout));
		}

		/// <summary>
		/// Asynchronously receives data from a channel with a specified time-out.
		/// </summary>
		/// <param name="channel">Channel to receive from</param>
		/// <param name="data">The array segment to use for storing data</param>
		/// <param name="timeSpan">Time-out value as a TimeSpan object</param>
		/// <exception cref="TimeoutException">Exception that is fired when a time-out occurs.</exception>
		/// <returns>a positive number of bytes read or a zero if the connection has been closed</returns>
		public static Task<int> ReceiveAsync(this dycni channel, ArraySegment<byte> data, TimeSpan timeSpan)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			// TimeSpan form of the single receive with a time-out.
			return dndzk.wepvd(channel.ReceiveAsync(data), timeSpan);
		}

		/// <summary>
		/// Asynchronously receives data from a channel with a cancellation token support.
		/// </summary>
		/// <param name="channel">Channel to receive from</param>
		/// <param name="data">The array segment to use for storing data</param>
		/// <param name="cancellationToken">Cancellation token to cancel the operation</param>
		/// <exception cref="OperationCanceledException">Exception that is fired when a cancellation token has been raised.</exception>
		/// <returns>a positive number of bytes read or a zero if the connection has been closed</returns>
		public static Task<int> ReceiveAsync(this dycni channel, ArraySegment<byte> data, CancellationToken cancellationToken)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			// No time-out here; only the token is attached, by dndzk.meure, around
			// the single receive.
			return dndzk.meure(channel.ReceiveAsync(data), cancellationToken);
		}

		/// <summary>
		/// Asynchronously receives data from a channel with a specified timeout and cancellation token support.
		/// </summary>
		/// <param name="channel">Channel to receive from</param>
		/// <param name="data">The array segment to use for storing data</param>
		/// <param name="timeout">Time-out value in milliseconds</param>
		/// <param name="cancellationToken">Cancellation token to cancel the operation</param>
		/// <exception cref="TimeoutException">Exception that is fired when a time-out occurs.</exception>
		/// <exception cref="OperationCanceledException">Exception that is fired when a cancellation token has been raised.</exception>
		/// <returns>a positive number of bytes read or a zero if the connection has been closed</returns>
		public static Task<int> ReceiveAsync(this dycni channel, ArraySegment<byte> data, int timeout, CancellationToken cancellationToken)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			// The token goes only to dndzk.elayf. The channel's ReceiveAsync takes no token, so
			// the receive itself is never told about cancellation.
			return dndzk.elayf(channel.ReceiveAsync(data), TimeSpan.FromMilliseconds(timeout), cancellationToken);
		}

		/// <summary>
		/// Asynchronously receives data from a channel with a specified time-out and cancellation token support.
		/// </summary>
		/// <param name="channel">Channel to receive from</param>
		/// <param name="data">The array segment to use for storing data</param>
		/// <param name="timeSpan">Time-out value as a TimeSpan object</param>
		/// <param name="cancellationToken">Cancellation token to cancel the operation</param>
		/// <exception cref="TimeoutException">Exception that is fired when a time-out occurs.</exception>
		/// <exception cref="OperationCanceledException">Exception that is fired when a cancellation token has been raised.</exception>
		/// <returns>a positive number of bytes read or a zero if the connection has been closed</returns>
		public static Task<int> ReceiveAsync(this dycni channel, ArraySegment<byte> data, TimeSpan timeSpan, CancellationToken cancellationToken)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			// TimeSpan form of the receive with time-out and token.
			return dndzk.elayf(channel.ReceiveAsync(data), timeSpan, cancellationToken);
		}

		/// <summary>
		/// Asynchronously sends data to a channel with a specified timeout in ms.
		/// </summary>
		/// <param name="channel">Channel to send to</param>
		/// <param name="data">The array segment holding the data to send</param>
		/// <param name="timeout">Time-out value in milliseconds</param>
		/// <exception cref="TimeoutException">Exception that is fired when a time-out occurs.</exception>
		/// <returns>the number of bytes sent</returns>
		public static Task<int> SendAsync(this aqdlw channel, ArraySegment<byte> data, int timeout)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			// One SendAsync may report fewer bytes than data.Count. The caller gets that count and
			// must send the rest itself, unlike with SendAllAsync.
			return dndzk.wepvd(channel.SendAsync(data), TimeSpan.FromMilliseconds(timeout));
		}

		/// <summary>
		/// Asynchronously sends data to a channel with a specified time-out.
		/// </summary>
		/// <param name="channel">Channel to send to</param>
		/// <param name="data">The array segment holding the data to send</param>
		/// <param name="timeSpan">Time-out value as a TimeSpan object</param>
		/// <exception cref="TimeoutException">Exception that is fired when a time-out occurs.</exception>
		/// <returns>the number of bytes sent</returns>
		public static Task<int> SendAsync(this aqdlw channel, ArraySegment<byte> data, TimeSpan timeSpan)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			// TimeSpan form of the single send with a time-out.
			return dndzk.wepvd(channel.SendAsync(data), timeSpan);
		}

		/// <summary>
		/// Asynchronously sends data to a channel with a cancellation token support.
		/// </summary>
		/// <param name="channel">Channel to send to</param>
		/// <param name="data">The array segment holding the data to send</param>
		/// <param name="cancellationToken">Cancellation token to cancel the operation</param>
		/// <exception cref="OperationCanceledException">Exception that is fired when a cancellation token has been raised.</exception>
		/// <returns>the number of bytes sent</returns>
		public static Task<int> SendAsync(this aqdlw channel, ArraySegment<byte> data, CancellationToken cancellationToken)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			// Only the token is attached around the single send; there is no time-out.
			return dndzk.meure(channel.SendAsync(data), cancellationToken);
		}

		/// <summary>
		/// Asynchronously sends data to a channel with a specified time-out and cancellation token support.
		/// </summary>
		/// <param name="channel">Channel to send to</param>
		/// <param name="data">The array segment holding the data to send</param>
		/// <param name="timeout">Time-out value as a TimeSpan object</param>
		/// <param name="cancellationToken">Cancellation token to cancel the operation</param>
		/// <exception cref="TimeoutException">Exception that is fired when a time-out occurs.</exception>
		/// <exception cref="OperationCanceledException">Exception that is fired when a cancellation token has been raised.</exception>
		/// <returns>the number of bytes sent</returns>
		public static Task<int> SendAsync(this aqdlw channel, ArraySegment<byte> data, TimeSpan timeout, CancellationToken cancellationToken)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			// As with receive, the token reaches dndzk.elayf but not the channel's SendAsync.
			return dndzk.elayf(channel.SendAsync(data), timeout, cancellationToken);
		}

		/// <summary>
		/// Asynchronously sends data to a channel with a specified timeout in ms and cancellation token support.
		/// </summary>
		/// <param name="channel">Channel to send to</param>
		/// <param name="data">The array segment holding the data to send</param>
		/// <param name="timeout">Time-out value in milliseconds</param>
		/// <param name="cancellationToken">Cancellation token to cancel the operation</param>
		/// <exception cref="TimeoutException">Exception that is fired when a time-out occurs.</exception>
		/// <exception cref="OperationCanceledException">Exception that is fired when a cancellation token has been raised.</exception>
		/// <returns>the number of bytes sent</returns>
		public static Task<int> SendAsync(this aqdlw channel, ArraySegment<byte> data, int timeout, CancellationToken cancellationToken)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			// Millisecond form of the overload above.
			return dndzk.elayf(channel.SendAsync(data), TimeSpan.FromMilliseconds(timeout), cancellationToken);
		}

		/// <summary>
		/// Asynchronously receives data from a channel with a specified timeout in ms and cancellation token support.
		/// Disposes the channel when a time-out occurs.
		/// </summary>
		/// <param name="channel">Channel to receive from</param>
		/// <param name="data">The array segment to use for storing data</param>
		/// <param name="timeout">Time-out value in milliseconds</param>
		/// <param name="cancellationToken">Cancellation token to cancel the operation</param>
		/// <exception cref="TimeoutException">Exception that is fired when a time-out occurs.</exception>
		/// <exception cref="OperationCanceledException">Exception that is fired when a cancellation token has been raised.</exception>
		/// <returns>Number of bytes received</returns>
		public static Task<int> ReceiveOrDisposeAsync(this dycni channel, ArraySegment<byte> data, int timeout, CancellationToken cancellationToken)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			// HandleResultFunc runs after the time-out wrapper finishes. It disposes the channel
			// on a TimeoutException, then rethrows any fault, and otherwise passes the byte count
			// through.
			return chceu.bulpk(dndzk.elayf(channel.ReceiveAsync(data), TimeSpan.FromMilliseconds(timeout), cancellationToken),
				task => HandleResultFunc(channel, task));
		}

		/// <summary>
		/// Asynchronously receives data from a channel with a specified time-out and cancellation token support.
		/// Disposes the channel when a time-out occurs.
		/// </summary>
		/// <param name="channel">Channel to receive from</param>
		/// <param name="data">The array segment to use for storing data</param>
		/// <param name="timeSpan">Time-out value as a TimeSpan object</param>
		/// <param name="cancellationToken">Cancellation token to cancel the operation</param>
		/// <exception cref="TimeoutException">Exception that is fired when a time-out occurs.</exception>
		/// <exception cref="OperationCanceledException">Exception that is fired when a cancellation token has been raised.</exception>
		/// <returns>Number of bytes received</returns>
		public static Task<int> ReceiveOrDisposeAsync(this dycni channel, ArraySegment<byte> data, TimeSpan timeSpan, CancellationToken cancellationToken)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			// TimeSpan form of the receive-or-dispose with a token.
			return chceu.bulpk(dndzk.elayf(channel.ReceiveAsync(data), timeSpan, cancellationToken),
				task => HandleResultFunc(channel, task));
		}

		/// <summary>
		/// Asynchronously receives data from a channel with a specified timeout in ms.
		/// Disposes the channel when a time-out occurs.
		/// </summary>
		/// <param name="channel">Channel to receive from</param>
		/// <param name="data">The array segment to use for storing data</param>
		/// <param name="timeout">Time-out value in milliseconds</param>
		/// <exception cref="TimeoutException">Exception that is fired when a time-out occurs.</exception>
		/// <returns>a positive number of bytes read or a zero if the connection has been closed</returns>
		public static Task<int> ReceiveOrDisposeAsync(this dycni channel, ArraySegment<byte> data, int timeout)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			// The variant without a token, so only a time-out or a channel fault ends the receive.
			// Disposal still happens only on the time-out.
			var result = chceu.bulpk(dndzk.wepvd(channel.ReceiveAsync(data), TimeSpan.FromMilliseconds(timeout)),
				task => HandleResultFunc(channel, task));

			return result;
		}

		/// <summary>
		/// Asynchronously receives data from a channel with a specified time-out.
		/// Disposes the channel when a time-out occurs.
		/// </summary>
		/// <param name="channel">Channel to receive from</param>
		/// <param name="data">The array segment to use for storing data</param>
		/// <param name="timeSpan">Time-out value as a TimeSpan object</param>
		/// <exception cref="TimeoutException">Exception that is fired when a time-out occurs.</exception>
		/// <returns>a positive number of bytes read or a zero if the connection has been closed</returns>
		public static Task<int> ReceiveOrDisposeAsync(this dycni channel, ArraySegment<byte> data, TimeSpan timeSpan)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			// TimeSpan form of the token-less receive-or-dispose.
			return chceu.bulpk(dndzk.wepvd(channel.ReceiveAsync(data), timeSpan),
				task => HandleResultFunc(channel, task));
		}

		/// <summary>
		/// Asynchronously sends data to a channel with a specified timeout in ms and cancellation token support.
		/// Disposes the channel when a time-out occurs.
		/// </summary>
		/// <param name="channel">Channel to send to</param>
		/// <param name="data">The array segment holding the data to send</param>
		/// <param name="timeout">Time-out value in milliseconds</param>
		/// <param name="cancellationToken">Cancellation token to cancel the operation</param>
		/// <exception cref="TimeoutException">Exception that is fired when a time-out occurs.</exception>
		/// <returns>the number of bytes sent</returns>
		public static Task<int> SendOrDisposeAsync(this aqdlw channel, ArraySegment<byte> data, int timeout, CancellationToken cancellationToken)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			// Uses the same continuation as the receive variants, since HandleResultFunc only
			// needs an IDisposable and a Task<int>.
			return chceu.bulpk(dndzk.elayf(channel.SendAsync(data), TimeSpan.FromMilliseconds(timeout), cancellationToken),
				task => HandleResultFunc(channel, task));
		}

		/// <summary>
		/// Asynchronously sends data to a channel with a specified time-out and cancellation token support.
		/// Disposes the channel when a time-out occurs.
		/// </summary>
		/// <param name="channel">Channel to send to</param>
		/// <param name="data">The array segment holding the data to send</param>
		/// <param name="timeSpan">Time-out value as a TimeSpan object</param>
		/// <param name="cancellationToken">Cancellation token to cancel the operation</param>
		/// <exception cref="TimeoutException">Exception that is fired when a time-out occurs.</exception>
		/// <returns>the number of bytes sent</returns>
		public static Task<int> SendOrDisposeAsync(this aqdlw channel, ArraySegment<byte> data, TimeSpan timeSpan, CancellationToken cancellationToken)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			// TimeSpan form of the send-or-dispose with a token.
			return chceu.bulpk(dndzk.elayf(channel.SendAsync(data), timeSpan, cancellationToken),
				task => HandleResultFunc(channel, task));
		}

		/// <summary>
		/// Asynchronously sends data to a channel with a specified time-out.
		/// Disposes the channel when a time-out occurs.
		/// </summary>
		/// <param name="channel">Channel to send to</param>
		/// <param name="data">The array segment holding the data to send</param>
		/// <param name="timeSpan">Time-out value as a TimeSpan object</param>
		/// <exception cref="TimeoutException">Exception that is fired when a time-out occurs.</exception>
		/// <returns>the number of bytes sent</returns>
		public static Task<int> SendOrDisposeAsync(this aqdlw channel, ArraySegment<byte> data, TimeSpan timeSpan)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			// Token-less form; the channel is disposed only if the time-out fires.
			return chceu.bulpk(dndzk.wepvd(channel.SendAsync(data), timeSpan),
				task => HandleResultFunc(channel, task));
		}

		/// <summary>
		/// Asynchronously sends data to a channel with a specified timeout in ms.
		/// Disposes the channel when a time-out occurs.
		/// </summary>
		/// <param name="channel">Channel to send to</param>
		/// <param name="data">The array segment holding the data to send</param>
		/// <param name="timeout">Time-out value in milliseconds</param>
		/// <exception cref="TimeoutException">Exception that is fired when a time-out occurs.</exception>
		/// <returns>the number of bytes sent</returns>
		public static Task<int> SendOrDisposeAsync(this aqdlw channel, ArraySegment<byte> data, int timeout)
		{
			if (channel == null)
				throw new ArgumentNullException("channel");

			// Millisecond form of the token-less send-or-dispose.
			return chceu.bulpk(dndzk.wepvd(channel.SendAsync(data), TimeSpan.FromMilliseconds(timeout)),
				task => HandleResultFunc(channel, task));
		}

		// helper methods

		/// <summary>
		/// Disposes the channel if the task failed with a time-out, then returns the task's result.
		/// </summary>
		/// <param name="channel">The channel to dispose on time-out</param>
		/// <param name="result">The integer result to handle</param>
		static int HandleResultFunc(IDisposable channel, Task<int> result)
		{
			// Disposal comes before chceu.ionzo, because once the fault is rethrown the rest of
			// this method does not run.
			if (OriginalTaskHadTimeoutException(result))
			{
				channel.Dispose();
			}

			// Any fault, including the time-out, is raised here, so Result on the next line is
			// read only from a task that did not fault.
			chceu.ionzo(result);
			return result.Result;
		}

		/// <summary>
		/// Disposes the channel if the task failed with a time-out, then raises any fault of the task.
		/// </summary>
		/// <param name="channel">The channel to dispose on time-out</param>
		/// <param name="result">The task to check</param>
		static void HandleResultAction(IDisposable channel, Task result)
		{
			if (OriginalTaskHadTimeoutException(result))
			{
				channel.Dispose();
			}

			// The continuation's task would otherwise complete even when the send failed, so the
			// fault (time-out included) is raised again here.
			chceu.ionzo(result);
		}

		/// <summary>
		/// Checks whether the task failed with a TimeoutException.
		/// </summary>
		/// <param name="parent">The task to check</param>
		/// <returns></returns>
		static bool OriginalTaskHadTimeoutException(Task parent)
		{
			// Only the first inner exception is checked. For example, a fault of
			// AggregateException(TimeoutException) gives true, while a canceled task gives false
			// because a canceled task is not IsFaulted. The null and count checks make a faulted
			// task with no inner exceptions return false.
			return parent.IsFaulted
			&& parent.Exception != null
			&& parent.Exception.InnerExceptions != null
			&& parent.Exception.InnerExceptions.Count > 0
			&& parent.Exception.InnerExceptions[0] is TimeoutException;
		}

		/// <summary>
		/// Sends the segment piece by piece. Example: with 10 bytes and a channel that accepts 4
		/// and then 6, xbhle(4) leaves 6 bytes after the first send, the second send empties the
		/// segment, and the loop ends.
		/// </summary>
		static async Task ProcessAsync(aqdlw channel, twqcv<byte> data, CancellationToken cancellationToken)
		{
			while (!data.uvgli)
			{
				// The token is checked only between sends. A SendAsync already running is not
				// interrupted, since the channel call takes no token.
				cancellationToken.ThrowIfCancellationRequested();
				int length = await channel.SendAsync((ArraySegment<byte>)data).ConfigureAwait(continueOnCapturedContext: false);
				// A send that takes nothing would repeat forever.
				if (length <= 0)
					throw new InvalidOperationException("The channel accepted no data.");
				data = data.xbhle(length);
			}
		}
	}
}
