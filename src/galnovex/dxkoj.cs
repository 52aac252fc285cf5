/*
 * The entry points of one TLS 1.3 connection built by nvtqt: the multiplexer and channel the
 * application reads and writes through, the handshake side, and the state the handshake keeps.
 */
using System;
using System.Threading.Tasks;

namespace galnovex
{
	internal class dxkoj : kxhcr
	{
		private readonly ydjqt apiMultiplexer;

		private readonly kgcaa apiDataFlowChannel;

		private readonly oinur tlsDataFlow;

		private readonly ttstt handshakeData;

		public dxkoj(ydjqt multiplexer, kgcaa channel, oinur handshake, ttstt handshakeState)
		{
			if (multiplexer == null)
				throw new ArgumentNullException("multiplexer");
			if (channel == null)
				throw new ArgumentNullException("channel");
			if (handshake == null)
				throw new ArgumentNullException("handshake");
			if (handshakeState == null)
				throw new ArgumentNullException("handshakeState");

			apiMultiplexer = multiplexer;
			apiDataFlowChannel = channel;
			tlsDataFlow = handshake;
			handshakeData = handshakeState;
		}

		/// <summary>
		/// Receives application data, also with a wait for a notification.
		/// </summary>
		public ydjqt ApiMultiplexer
		{
			get { return apiMultiplexer; }
		}

		/// <summary>
		/// Sends application data and shuts the connection down.
		/// </summary>
		public kgcaa ApiDataFlowChannel
		{
			get { return apiDataFlowChannel; }
		}

		/// <summary>
		/// The handshake side: its completion task, its start and the session ticket.
		/// </summary>
		public oinur TlsDataFlow
		{
			get { return tlsDataFlow; }
		}

		/// <summary>
		/// Disposes the handshake side, then the channel (once when the multiplexer is the same
		/// object), then the handshake state.
		/// </summary>
		public async Task DisposeAsync()
		{
			await tlsDataFlow.DisposeAsync().ConfigureAwait(false);
			await apiDataFlowChannel.DisposeAsync().ConfigureAwait(false);
			if (!ReferenceEquals(apiMultiplexer, apiDataFlowChannel))
				await apiMultiplexer.DisposeAsync().ConfigureAwait(false);
			handshakeData.Dispose();
		}
	}
}
