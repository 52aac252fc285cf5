using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Rebex;
using Rebex.Net;

namespace galnovex
{
	/// <summary>
	/// TLS 1.3 channel built on top of a lower data flow layer. Until the handshake is complete,
	/// data transfers wait for it; afterwards they go directly through the API entry nodes.
	/// </summary>
	internal class wyomx
		:
		eawvv,
		kgcaa,
		aqdlw,
		dycni,
		pksan,
		IDisposable,
		kxhcr,
		ydjqt,
		gsbnc,
		tkzyw
	{
		private const string CHANNEL_NAME = "Tls13Channel";

		/// <summary>
		/// Channel instance ID counter.
		/// </summary>
		private static int sm_instanceCounter;

		/// <summary>
		/// Entry nodes factory
		/// </summary>
		private readonly nvtqt _dataFlowEntryNodesFactory;

		/// <summary>
		/// The settings of the channel.
		/// </summary>
		private readonly wjzls _channelSettings;

		/// <summary>
		/// Channel instance ID.
		/// </summary>
		private readonly int _instanceId;

		/// <summary>
		/// Logger.
		/// </summary>
		private readonly lmfev _logger;

		/// <summary>
		/// Lower layer.
		/// </summary>
		private readonly kgcaa _lowerLayer;

		/// <summary>
		/// Lower layer as a data availability provider, used before the handshake is complete.
		/// </summary>
		private rhmoy<tkzyw> _lowerLayerDataProvider;

		/// <summary>
		/// API multiplexer as a data availability provider, used after the handshake is complete.
		/// </summary>
		private rhmoy<tkzyw> _apiDataProvider;

		/// <summary>
		/// Whether the channel has been disposed.
		/// </summary>
		private bool _disposed;

		private oinur _tlsDataFlow = null;
		private kgcaa _apiChannel = null;
		private ydjqt _apiMultiplexer = null;
		private dxkoj _apiDataFlowEntryNodes = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="wyomx"/> class.
		/// </summary>
		/// <param name="lowerLayer">A channel to be used for data transfer.</param>
		/// <param name="dataFlowEntryNodesFactory">The data flow entry nodes factory for the underlying data flow.</param>
		/// <param name="logger">The logger.</param>
		/// <param name="channelSettings">The settings of the channel.</param>
		public wyomx(
			kgcaa lowerLayer,
			nvtqt dataFlowEntryNodesFactory,
			lmfev logger,
			wjzls channelSettings)
		{
			if (lowerLayer == null)
				throw new ArgumentNullException("lowerLayer");

			if (dataFlowEntryNodesFactory == null)
				throw new ArgumentNullException("dataFlowEntryNodesFactory");

			if (logger == null)
				throw new ArgumentNullException("logger");

			if (channelSettings == null)
				throw new ArgumentNullException("channelSettings");

			this._instanceId = GetInstanceId();

			_lowerLayer = lowerLayer;
			_dataFlowEntryNodesFactory = dataFlowEntryNodesFactory;
			_channelSettings = channelSettings;
			_logger = logger;

			InitializeDataFlow(lowerLayer);

			// Both providers are resolved once, here, after InitializeDataFlow has set
			// _apiMultiplexer; run before it, the API provider would always be empty. A lower
			// layer or multiplexer that does not implement tkzyw stays empty for
			// the life of the channel.
			_apiDataProvider = GetApiMultiplexerAsDataProvider();
			_lowerLayerDataProvider = GetLowerLayerAsDataProvider();

			_disposed = false;
		}

		/// <summary>
		/// Starts the handshake with the given settings.
		/// </summary>
		/// <returns>A task that completes with the negotiated TLS version when the handshake is complete.</returns>
		public virtual Task<enxxq<TlsVersion>> jpzxe(efvwe options)
		{
			return _tlsDataFlow.qkcio(options);
		}

		/// <summary>
		/// Sends a session ticket once the handshake is complete.
		/// </summary>
		public Task uahjq()
		{
			return _tlsDataFlow.dgctw();
		}

		/// <summary>
		/// Waits for the handshake, then reads data into the buffer through the API multiplexer.
		/// </summary>
		public async Task<int> zncnx(ynpzj buffer)
		{
			// A faulted or cancelled handshake surfaces here as the read's exception, and no read
			// is attempted.
			await _tlsDataFlow.gzghf.ConfigureAwait(false);
			return await _apiMultiplexer.zncnx(buffer).ConfigureAwait(false);
		}

		/// <summary>
		/// Waits for the handshake, then reads data into the buffer through the API multiplexer within the timeout.
		/// </summary>
		public async Task<int> ytnth(ynpzj buffer, TimeSpan timeout)
		{
			await _tlsDataFlow.gzghf.ConfigureAwait(false);
			return await _apiMultiplexer.ytnth(buffer, timeout).ConfigureAwait(false);
		}

		/// <summary>
		/// Receives decrypted data through the API multiplexer, waiting for the handshake first if it is not complete.
		/// </summary>
		public virtual Task<int> ReceiveAsync(ArraySegment<byte> data)
		{
			// Fast path: once the handshake task has completed, the call goes straight to the
			// multiplexer with no extra async state machine; only the pre-handshake case pays for
			// the wrapper that awaits it.
			if (!_tlsDataFlow.gzghf.IsCompleted)
				return ReceiveAsyncInternal(data);

			return _apiMultiplexer.ReceiveAsync(data);
		}

		/// <summary>
		/// Sends data through the API channel, waiting for the handshake first if it is not complete.
		/// </summary>
		public virtual Task<int> SendAsync(ArraySegment<byte> data)
		{
			// Same split as ReceiveAsync: data written before the handshake ends is held in
			// SendAsyncInternal until the handshake task finishes, so it never reaches the lower
			// layer unencrypted.
			if (!_tlsDataFlow.gzghf.IsCompleted)
				return SendAsyncInternal(data);

			return _apiChannel.SendAsync(data);
		}

		/// <summary>
		/// Shuts down the API channel and then the lower layer.
		/// </summary>
		public virtual async Task ShutdownAsync()
		{
			_logger.okazy(LogLevel.Verbose, "TLS", "Tls13Channel - shutting down.");

			// The API channel is shut down before the lower layer, so it can still pass its
			// closing traffic through an open connection. Each step has its own catch, so a
			// failure in the first never skips the second.
			try
			{
				await _apiChannel.ShutdownAsync().ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				_logger.okazy(LogLevel.Verbose, "TLS", ex.ToString());
			}

			try
			{
				_logger.okazy(LogLevel.Verbose, "TLS", "Tls13Channel - shutting down lower layer.");
				await _lowerLayer.ShutdownAsync().ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				_logger.okazy(LogLevel.Verbose, "TLS", ex.ToString());
			}
		}

		/// <inheritdoc cref="DisposeAsync"/>
		public virtual void Dispose()
		{
			// Blocks the caller until DisposeAsync ends.
			DisposeAsync().Wait();
		}

		/// <summary>
		/// Shuts the channel down and disposes the entry nodes and the lower layer.
		/// </summary>
		public virtual async Task DisposeAsync()
		{
			try
			{
				// Makes repeated disposal a no-op; the finally below sets the flag even when
				// shutdown or disposal throws, so a failed dispose is never retried.
				if (_disposed)
					return;

				// Shutdown runs before anything is disposed, because it still uses the API channel
				// and the lower layer.
				await ShutdownAsync().ConfigureAwait(false);

				try
				{
					_logger.okazy(LogLevel.Verbose, "TLS", "Tls13Channel - Disposing tlsDataFlow.");
					// Entry nodes are disposed before the lower layer they were built on.
					await _apiDataFlowEntryNodes.DisposeAsync().ConfigureAwait(false);
				}
				catch (Exception ex)
				{
					_logger.okazy(LogLevel.Verbose, "TLS", ex.ToString());
				}

				try
				{
					_logger.okazy(LogLevel.Verbose, "TLS", "Tls13Channel - Disposing LowerLayer.");
					await _lowerLayer.DisposeAsync().ConfigureAwait(false);
				}
				catch (Exception ex)
				{
					_logger.okazy(LogLevel.Verbose, "TLS", ex.ToString());
				}
			}
			catch (Exception ex)
			{
				// Exceptions from the steps above are only logged, so DisposeAsync and Dispose
				// never throw to the caller.
				_logger.jvivi(LogLevel.Verbose, "TLS",
					"Tls13Channel - Exception while disposing LowerLayer: {0}", ex);
			}
			finally
			{
				_disposed = true;
			}
		}

		async Task<int> tkzyw.duapl()
		{
			return await GetActualDataProvider().duapl().ConfigureAwait(false);
		}

		public string necah
		{
			get { return CHANNEL_NAME; }
		}

		public int soyix
		{
			get { return _instanceId; }
		}

		public kgcaa aqdli
		{
			get { return _lowerLayer; }
		}

		public Task varnb
		{
			get { return _tlsDataFlow.gzghf; }
		}

		/// <summary>
		/// Each access calls tgnbj again rather than returning a cached task.
		/// </summary>
		public Task<zfcqq> nhjqk
		{
			get { return _tlsDataFlow.tgnbj(); }
		}

		rhmoy<ISocket> gsbnc.cofte
		{
			get
			{
				// Empty when the lower layer is not a gsbnc, or when it is one but reports no
				// socket.
				rhmoy<gsbnc> channel = GetLowerLayerAsSocketedChannel();
				return channel.HasValue ? channel.Value().cofte : rhmoy<ISocket>.tlfzp;
			}
		}

		rhmoy<Socket> gsbnc.wfimt
		{
			get
			{
				rhmoy<gsbnc> channel = GetLowerLayerAsSocketedChannel();
				return channel.HasValue ? channel.Value().wfimt : rhmoy<Socket>.tlfzp;
			}
		}

		/// <summary>
		/// Compiled only into DEBUG builds; in release builds the call and its check are removed
		/// entirely.
		/// </summary>
		[Conditional("DEBUG")]
		protected void AssertNotDisposed()
		{
			if (!_disposed)
				return;

			mvphh.vatvz(GetType());
		}

		#region Private methods

		private static int GetInstanceId()
		{
			// Atomic increment so channels built on different threads get distinct IDs; the first
			// channel gets 1.
			return Interlocked.Increment(ref sm_instanceCounter);
		}

		private void InitializeDataFlow(kgcaa lowerLayer)
		{
			// The API multiplexer, API channel and TLS data flow all come from this one factory
			// result, so they share the same lower layer, instance ID, logger and settings.
			_apiDataFlowEntryNodes = _dataFlowEntryNodesFactory.gwtdu
				(
					lowerLayer,
					soyix,
					_logger,
					_channelSettings
				);

			_apiMultiplexer = _apiDataFlowEntryNodes.ApiMultiplexer;
			_apiChannel = _apiDataFlowEntryNodes.ApiDataFlowChannel;
			_tlsDataFlow = _apiDataFlowEntryNodes.TlsDataFlow;
		}

		/// <returns>The lower layer as a <see cref="gsbnc"/>, or an empty value if it is not one.</returns>
		private rhmoy<gsbnc> GetLowerLayerAsSocketedChannel()
		{
			gsbnc ich = (object)_lowerLayer as gsbnc;
			return ich == null
				? rhmoy<gsbnc>.tlfzp
				: new rhmoy<gsbnc>(ich);
		}

		/// <summary>
		/// Uses the lower layer until the handshake is complete, the API multiplexer afterwards.
		/// </summary>
		private tkzyw GetActualDataProvider()
		{
			// The choice is made per call from the handshake state, so a caller polling across
			// handshake completion switches from raw lower-layer bytes to decrypted bytes without
			// any extra signal.
			return
			  !varnb.IsCompleted
				? _lowerLayerDataProvider.Value()
				: _apiDataProvider.Value();
		}

		/// <returns>The lower layer as a <see cref="tkzyw"/>, or an empty value if it is not one.</returns>
		private rhmoy<tkzyw> GetLowerLayerAsDataProvider()
		{
			tkzyw provider = (object)_lowerLayer as tkzyw;
			return provider == null
				? rhmoy<tkzyw>.tlfzp
				: new rhmoy<tkzyw>(provider);
		}

		/// <returns>The API multiplexer as a <see cref="tkzyw"/>, or an empty value if it is not one.</returns>
		private rhmoy<tkzyw> GetApiMultiplexerAsDataProvider()
		{
			tkzyw provider = (object)_apiMultiplexer as tkzyw;
			return provider == null
				? rhmoy<tkzyw>.tlfzp
				: new rhmoy<tkzyw>(provider);
		}

		private async Task<int> ReceiveAsyncInternal(ArraySegment<byte> data)
		{
			await _tlsDataFlow.gzghf.ConfigureAwait(false);
			return await _apiMultiplexer.ReceiveAsync(data).ConfigureAwait(false);
		}

		private async Task<int> SendAsyncInternal(ArraySegment<byte> data)
		{
			await _tlsDataFlow.gzghf.ConfigureAwait(false);
			return await _apiChannel.SendAsync(data).ConfigureAwait(false);
		}
		#endregion
	}
}
