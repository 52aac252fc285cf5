/*
 * A single shared channel object that reports itself disconnected. Its send and receive calls
 * always throw InvalidOperationException with RejectedMessage. Dispose does nothing, and
 * DisposeAsync and ShutdownAsync return tasks taken from gxrzd without doing any work. The private
 * constructor makes Instance the only object of this class.
 */
#pragma warning disable 1591

using System;
using System.Threading.Tasks;

namespace galnovex
{
	/// <summary>
	/// This class provides a <see cref="kgcaa"/> implementation that is always in disconnected state.
	/// Attempt to send or receive data causes an invalid operation exception.
	/// </summary>
	/// <seealso cref="kgcaa"/>
	internal class DisconnectedChannel : kgcaa, aqdlw, pksan, System.IDisposable, kxhcr, dycni
	{
		public const string RejectedMessage = "Attempt to call Send/Receive method on the instance of the AlwaysDisconnectedChannel rejected.";

		/// <summary>
		/// Private, so the static Instance is the only way to get this channel.
		/// </summary>
		private DisconnectedChannel() {}

		/// <summary>
		/// Releases unmanaged resources, performs other cleanup operations.
		/// </summary>
		public void Dispose() { }

		/// <summary>
		/// Asynchronously releases unmanaged resources, performs other cleanup operations.
		/// </summary>
		/// <returns>Task for asynchronous operation.</returns>
		public Task DisposeAsync()
		{
			// Returns gxrzd.odzqs directly, since there is nothing to release.
			return galnovex.gxrzd.odzqs;
		}

		/// <summary>
		/// Receives the next chunk of data from peer.
		/// </summary>
		/// <param name="data">Buffer that will be used to store the data.</param>
		public Task<int> ReceiveAsync(ArraySegment<byte> data)
		{
			// Throws when called rather than returning a faulted task, so the caller gets the
			// exception before any await.
			throw new InvalidOperationException(RejectedMessage);
		}

		/// <summary>
		/// Sends the specified chunk of data.
		/// </summary>
		/// <param name="data">Data to be sent.</param>
		public Task<int> SendAsync(ArraySegment<byte> data)
		{
			// Throws the same way as ReceiveAsync, so no data is ever accepted for sending.
			throw new InvalidOperationException(RejectedMessage);
		}

		/// <summary>
		/// Shuts down the sending side of the transport.
		/// </summary>
		public Task ShutdownAsync()
		{
			// Returns gxrzd.kpzqg without doing any work, because nothing is ever sent.
			return galnovex.gxrzd.kpzqg;
		}

		/// <summary>
		/// A static singleton instance.
		/// </summary>
		public static kgcaa Instance = new DisconnectedChannel();
	}
}
