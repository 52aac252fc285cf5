using System;
using System.Threading.Tasks;

namespace Rebex.Net.Tls13
{
	/// <summary>
	/// Passes data through unchanged; only Dispose, DisposeAsync and ShutdownAsync look at the
	/// switch, read at call time, not at construction.
	/// </summary>
	class TlsCustomDisposalChannel : TlsChannel, IDisposable, IInterfaceProvider
	{
		private readonly TlsChannel _innerChannel;
		private readonly YesNoFlagRef _suppressCleanupSwitch;

		public TlsCustomDisposalChannel(TlsChannel innerChannel, YesNoFlagRef suppressCleanupSwitch)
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

		public TlsChannel InnerChannel
		{
			get { return _innerChannel; }
		}

		public void Dispose()
		{
			// When set, the inner channel stays open because another owner is taking it over.
			if (_suppressCleanupSwitch.IsSet)
			{
				return;
			}

			_innerChannel.Dispose();
		}

		public Task DisposeAsync()
		{
			if (!_suppressCleanupSwitch.IsSet)
			{
				return _innerChannel.DisposeAsync();
			}

			return TaskHelpers.Completed;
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
			if (!_suppressCleanupSwitch.IsSet)
			{
				return _innerChannel.ShutdownAsync();
			}

			return TaskHelpers.CompletedShutdown;
		}

		/// <summary>
		/// Asks the inner provider first, then falls back to a direct cast of the inner channel.
		/// </summary>
		public TInterface GetInterface<TInterface>() where TInterface : class
		{
			IInterfaceProvider provider = _innerChannel as IInterfaceProvider;
			if (provider != null)
			{
				TInterface result = provider.GetInterface<TInterface>();
				if (result != null)
				{
					return result;
				}
			}

			return _innerChannel as TInterface;
		}
	}
}
