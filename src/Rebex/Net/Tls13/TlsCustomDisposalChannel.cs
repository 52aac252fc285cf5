/*
 * Wraps an inner channel and passes receive and send straight through to it. Dispose, DisposeAsync
 * and ShutdownAsync reach the inner channel only while the switch's ybhbw flag is false. The
 * switch object is kept by reference and its flag is read on each call, so a holder of the same
 * object can turn cleanup on or off after construction.
 */
using System;
using System.Threading.Tasks;
using galnovex;

namespace Rebex.Net.Tls13
{
	class TlsCustomDisposalChannel : kgcaa, IDisposable, txvot
	{
		private readonly kgcaa _innerChannel;
		private readonly yymrw _suppressCleanupSwitch;

		public TlsCustomDisposalChannel(kgcaa innerChannel, yymrw suppressCleanupSwitch)
		{
			if (innerChannel == null)
			{
				throw new ArgumentNullException(nameof(innerChannel));
			}

			if (suppressCleanupSwitch == null)
			{
				throw new ArgumentNullException(nameof(suppressCleanupSwitch));
			}

			_innerChannel = innerChannel;
			_suppressCleanupSwitch = suppressCleanupSwitch;
		}

		public kgcaa InnerChannel
		{
			get { return _innerChannel; }
		}

		public void Dispose()
		{
			if (_suppressCleanupSwitch.ybhbw)
			{
				return;
			}

			_innerChannel.Dispose();
		}

		public Task DisposeAsync()
		{
			if (!_suppressCleanupSwitch.ybhbw)
			{
				return _innerChannel.DisposeAsync();
			}

			return gxrzd.kpzqg;
		}

		public Task<int> ReceiveAsync(ArraySegment<byte> data)
		{
			return _innerChannel.ReceiveAsync(data);
		}

		public Task<int> SendAsync(ArraySegment<byte> data)
		{
			return _innerChannel.SendAsync(data);
		}

		public Task ShutdownAsync()
		{
			if (!_suppressCleanupSwitch.ybhbw)
			{
				return _innerChannel.ShutdownAsync();
			}

			return gxrzd.kpzqg;
		}

		/// <summary>
		/// Asks the inner channel's own dnlqx first when the channel implements txvot, then falls
		/// back to a plain cast of the inner channel; null means neither lookup matched.
		/// </summary>
		public TInterface dnlqx<TInterface>() where TInterface : class
		{
			txvot provider = _innerChannel as txvot;
			if (provider != null)
			{
				TInterface result = provider.dnlqx<TInterface>();
				if (result != null)
				{
					return result;
				}
			}

			return _innerChannel as TInterface;
		}
	}
}
