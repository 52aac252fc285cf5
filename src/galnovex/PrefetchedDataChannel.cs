/*
 * A channel that first hands out bytes already read from the real channel (a hello the TLS 1.3
 * core read before falling back), then reads the real channel again.
 */
using System;
using System.Threading.Tasks;

namespace galnovex
{
	/// <summary>
	/// Disposing or shutting down the wrapper does the same to realChannel, so the wrapper owns it.
	/// The first send is dropped (a client's legacy core sends again the hello the peer has
	/// already); calling kpzay before the first send lets every send through.
	/// </summary>
	internal class PrefetchedDataChannel : kgcaa, aqdlw, pksan, IDisposable, kxhcr, dycni
	{
		public PrefetchedDataChannel(kgcaa realChannel, twqcv<byte> data)
		{
			if (realChannel == null)
			{
				throw new ArgumentNullException("realChannel");
			}
			this.realChannel = realChannel;
			this.pendingData = data;
			this.sendGate = new yymrw();
		}

		public void Dispose()
		{
			this.realChannel.Dispose();
		}

		public Task DisposeAsync()
		{
			return this.realChannel.DisposeAsync();
		}

		public bool kpzay()
		{
			return this.sendGate.xwqpj();
		}

		/// <summary>
		/// Buffered bytes are served first. For example, 10 pending bytes and a 4-byte buffer copy
		/// 4 and leave 6, and the next call copies up to those 6. Only when nothing is pending does
		/// a read reach realChannel, and one call never mixes the two sources, so it may return
		/// fewer bytes than the buffer holds.
		/// </summary>
		public Task<int> ReceiveAsync(ArraySegment<byte> data)
		{
			Task<int> result;
			// A zero-length buffer completes with gxrzd.fqzoe without touching pending data or the
			// real channel.
			if (data.Count == 0)
			{
				result = gxrzd.fqzoe;
			}
			else if (this.pendingData.uvgli)
			{
				result = this.realChannel.ReceiveAsync(data);
			}
			else
			{
				int num = Math.Min(this.pendingData.Length, data.Count);
				this.pendingData.Slice(0, num).ozscp(data);
				// xbhle drops the num bytes just copied, so pendingData always starts at the next
				// byte to hand out.
				this.pendingData = this.pendingData.xbhle(num);
				result = gxrzd.soidp<int>(num);
			}
			return result;
		}

		public Task<int> SendAsync(ArraySegment<byte> data)
		{
			Task<int> result;
			// While kpzay reports true, the data is not forwarded, yet the task still completes
			// with the full count.
			if (!this.kpzay())
			{
				result = this.realChannel.SendAsync(data);
			}
			else
			{
				result = gxrzd.soidp<int>(data.Count);
			}
			return result;
		}

		public Task ShutdownAsync()
		{
			return this.realChannel.ShutdownAsync();
		}

		private readonly kgcaa realChannel;

		[twiit]
		private twqcv<byte> pendingData;

		private readonly yymrw sendGate;
	}
}
