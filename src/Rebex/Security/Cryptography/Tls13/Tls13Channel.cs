using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Rebex;
using Rebex.Net;

namespace Rebex.Security.Cryptography.Tls13
{
	/// <summary>
	/// TLS 1.3 channel built on top of a lower data flow layer. Until the handshake is complete,
	/// data transfers wait for it; afterwards they go directly through the API entry nodes.
	/// </summary>
	internal class Tls13Channel
		:
		ILoggable,
		IDataFlow,
		IChannel,
		ITlsInformationAccessor,
		IDisposable,
		ILayeredDataFlow,
		IHandshakeDataFlow,
		IMultiplexer,
		ISocketedChannel,
		IAvailableDataProvider
	{
		private const string CHANNEL_NAME = "Tls13Channel";

		/// <summary>
		/// Channel instance ID counter.
		/// </summary>
		private static int sm_instanceCounter;

		/// <summary>
		/// Entry nodes factory
		/// </summary>
		private readonly NetworkDataFlowEntryNodesFactory _dataFlowEntryNodesFactory;

		/// <summary>
		/// The settings of the channel.
		/// </summary>
		private readonly NetworkChannelSettings _channelSettings;

		/// <summary>
		/// Channel instance ID.
		/// </summary>
		private readonly int _instanceId;

		/// <summary>
		/// Logger.
		/// </summary>
		private readonly NetLogger _logger;

		/// <summary>
		/// Lower layer.
		/// </summary>
		private readonly IDataFlow _lowerLayer;

		/// <summary>
		/// Lower layer as a data availability provider, used before the handshake is complete.
		/// </summary>
		private Maybe<IAvailableDataProvider> _lowerLayerDataProvider;

		/// <summary>
		/// API multiplexer as a data availability provider, used after the handshake is complete.
		/// </summary>
		private Maybe<IAvailableDataProvider> _apiDataProvider;

		/// <summary>
		/// Whether the channel has been disposed.
		/// </summary>
		private bool _disposed;

		private TlsDataFlow _tlsDataFlow = null;
		private IChannel _apiChannel = null;
		private IMultiplexer _apiMultiplexer = null;
		private TlsDataFlowEntryNodes _apiDataFlowEntryNodes = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="Tls13Channel"/> class.
		/// </summary>
		/// <param name="lowerLayer">A channel to be used for data transfer.</param>
		/// <param name="dataFlowEntryNodesFactory">The data flow entry nodes factory for the underlying data flow.</param>
		/// <param name="channelSettings">The settings of the channel.</param>
		public Tls13Channel(
			IDataFlow lowerLayer,
			NetworkDataFlowEntryNodesFactory dataFlowEntryNodesFactory,
			NetworkChannelSettings channelSettings)
			: this(
				lowerLayer,
				dataFlowEntryNodesFactory,
				NetLogger.Empty,
				channelSettings)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Tls13Channel"/> class.
		/// </summary>
		/// <param name="lowerLayer">A channel to be used for data transfer.</param>
		/// <param name="dataFlowEntryNodesFactory">The data flow entry nodes factory for the underlying data flow.</param>
		/// <param name="logger">The logger.</param>
		/// <param name="channelSettings">The settings of the channel.</param>
		public Tls13Channel(
			IDataFlow lowerLayer,
			NetworkDataFlowEntryNodesFactory dataFlowEntryNodesFactory,
			NetLogger logger,
			NetworkChannelSettings channelSettings)
		{
			if (lowerLayer == null)
				throw new ArgumentNullException("lowerLayer");

			if (dataFlowEntryNodesFactory == null)
				throw new ArgumentNullException("dataFlowEntryNodesFactory");

			if (channelSettings == null)
				throw new ArgumentNullException("channelSettings");

			this._instanceId = GetInstanceId();

			_lowerLayer = lowerLayer;
			_dataFlowEntryNodesFactory = dataFlowEntryNodesFactory;
			_channelSettings = channelSettings;
			_logger = logger ?? NetLogger.Empty;

			InitializeDataFlow(lowerLayer);

			// Both providers are resolved once, here, after InitializeDataFlow has set
			// _apiMultiplexer; run before it, the API provider would always be empty. A lower
			// layer or multiplexer that does not implement IAvailableDataProvider stays empty for
			// the life of the channel.
			_apiDataProvider = GetApiMultiplexerAsDataProvider();
			_lowerLayerDataProvider = GetLowerLayerAsDataProvider();

			_disposed = false;
		}

		/// <summary>
		/// Sets the expected TLS version for this channel.
		/// </summary>
		public virtual Task<ExactlyOneValue<TlsVersion>> SetProtocolVersionAsync(TlsProtocolVersions tlsVersions)
		{
			return _tlsDataFlow.SetProtocolVersionAsync(tlsVersions);
		}

		/// <summary>
		/// Starts the handshake.
		/// </summary>
		/// <returns>A task that represents the entire asynchronous operation. 
		/// The task is accomplished when the handshake is complete.</returns>
		public Task StartHandshakeAsync()
		{
			return _tlsDataFlow.StartHandshakeAsync();
		}

		/// <summary>
		/// Waits for the handshake, then reads data into the buffer through the API multiplexer.
		/// </summary>
		public async Task<int> ReadAsync(ReceiveBuffer buffer)
		{
			// A faulted or cancelled handshake surfaces here as the read's exception, and no read
			// is attempted.
			await _tlsDataFlow.Handshake.ConfigureAwait(false);
			return await _apiMultiplexer.ReadAsync(buffer).ConfigureAwait(false);
		}

		/// <summary>
		/// Waits for the handshake, then reads data into the buffer through the API multiplexer within the timeout.
		/// </summary>
		public async Task<int> ReadAsync(ReceiveBuffer buffer, TimeSpan timeout)
		{
			await _tlsDataFlow.Handshake.ConfigureAwait(false);
			return await _apiMultiplexer.ReadAsync(buffer, timeout).ConfigureAwait(false);
		}

		/// <summary>
		/// Receives decrypted data through the API multiplexer, waiting for the handshake first if it is not complete.
		/// </summary>
		public virtual Task<int> ReceiveAsync(ArraySegment<byte> data)
		{
			// Fast path: once the handshake task has completed, the call goes straight to the
			// multiplexer with no extra async state machine; only the pre-handshake case pays for
			// the wrapper that awaits it.
			if (!_tlsDataFlow.Handshake.IsCompleted)
				return ReceiveAsyncInternal(data);

			// Reached only when IsCompleted was true, so the handshake task is already finished
			// here.
			OtherHelper.AssumeCompleted(_tlsDataFlow.Handshake);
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
			if (!_tlsDataFlow.Handshake.IsCompleted)
				return SendAsyncInternal(data);

			OtherHelper.AssumeCompleted(_tlsDataFlow.Handshake);
			return _apiChannel.SendAsync(data);
		}

		/// <summary>
		/// Shuts down the API channel and then the lower layer.
		/// </summary>
		public virtual async Task ShutdownAsync()
		{
			_logger.Log(LogLevel.Verbose, "TLS", "Tls13Channel - shutting down.");

			// The API channel is shut down before the lower layer, so it can still pass its
			// closing traffic through an open connection. Each step has its own catch, so a
			// failure in the first never skips the second.
			try
			{
				await _apiChannel.ShutdownAsync().ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				_logger.Log(LogLevel.Verbose, "TLS", ex.ToString());
			}

			try
			{
				_logger.Log(LogLevel.Verbose, "TLS", "Tls13Channel - shutting down lower layer.");
				await _lowerLayer.ShutdownAsync().ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				_logger.Log(LogLevel.Verbose, "TLS", ex.ToString());
			}
		}

		/// <inheritdoc cref="DisposeAsync"/>
		public virtual void Dispose()
		{
			// Blocks the caller until DisposeAsync ends; NoSyncContext keeps the continuations
			// from needing the caller's synchronization context, which the blocking Wait would
			// hold.
			OtherHelper.NoSyncContext(DisposeAsync()).Wait();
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
					_logger.Log(LogLevel.Verbose, "TLS", "Tls13Channel - Disposing tlsDataFlow.");
					// Entry nodes are disposed before the lower layer they were built on.
					await _apiDataFlowEntryNodes.DisposeAsync().ConfigureAwait(false);
				}
				catch (Exception ex)
				{
					_logger.Log(LogLevel.Verbose, "TLS", ex.ToString());
				}

				try
				{
					_logger.Log(LogLevel.Verbose, "TLS", "Tls13Channel - Disposing LowerLayer.");
					await _lowerLayer.DisposeAsync().ConfigureAwait(false);
				}
				catch (Exception ex)
				{
					_logger.Log(LogLevel.Verbose, "TLS", ex.ToString());
				}
			}
			catch (Exception ex)
			{
				// Exceptions from the steps above are only logged, so DisposeAsync and Dispose
				// never throw to the caller.
				_logger.Log(LogLevel.Verbose, "TLS",
					"Tls13Channel - Exception while disposing LowerLayer: {0}", ex);
			}
			finally
			{
				_disposed = true;
			}
		}

		async Task<int> IAvailableDataProvider.GetAvailableAsync()
		{
			return await GetActualDataProvider().GetAvailableAsync().ConfigureAwait(false);
		}

		public string Name
		{
			get { return CHANNEL_NAME; }
		}

		public int InstanceId
		{
			get { return _instanceId; }
		}

		public IDataFlow LowerLayer
		{
			get { return _lowerLayer; }
		}

		public Task Handshake
		{
			get { return _tlsDataFlow.Handshake; }
		}

		/// <summary>
		/// Each access calls GetTlsInformationAsync again rather than returning a cached task.
		/// </summary>
		public Task<TlsSessionInformation> TlsInformation
		{
			get { return _tlsDataFlow.GetTlsInformationAsync(); }
		}

		Maybe<ISocket> ISocketedChannel.Socket
		{
			get
			{
				// Empty when the lower layer is not an ISocketedChannel, or when it is one but
				// reports no socket; Flatten merges both cases into one empty value.
				return GetLowerLayerAsSocketedChannel()
					.Map(channel => channel.Socket)
					.Flatten();
			}
		}

		Maybe<Socket> ISocketedChannel.RawSocket
		{
			get
			{
				return GetLowerLayerAsSocketedChannel()
					.Map(channel => channel.RawSocket)
					.Flatten();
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

			HelperDebug.AssertionFailed(GetType());
		}

		#region Private methods

		private static int GetInstanceId()
		{
			// Atomic increment so channels built on different threads get distinct IDs; the first
			// channel gets 1.
			return Interlocked.Increment(ref sm_instanceCounter);
		}

		private void InitializeDataFlow(IDataFlow lowerLayer)
		{
			// The API multiplexer, API channel and TLS data flow all come from this one factory
			// result, so they share the same lower layer, instance ID, logger and settings.
			_apiDataFlowEntryNodes = _dataFlowEntryNodesFactory.Create
				(
					lowerLayer,
					InstanceId,
					_logger,
					_channelSettings
				);

			_apiMultiplexer = _apiDataFlowEntryNodes.ApiMultiplexer;
			_apiChannel = _apiDataFlowEntryNodes.ApiDataFlowChannel;
			_tlsDataFlow = _apiDataFlowEntryNodes.TlsDataFlow;
		}

		/// <returns>The lower layer as an <see cref="ISocketedChannel"/>, or an empty value if it is not one.</returns>
		private Maybe<ISocketedChannel> GetLowerLayerAsSocketedChannel()
		{
			ISocketedChannel ich = (object)_lowerLayer as ISocketedChannel;
			return ich == null
				? Maybe<ISocketedChannel>.None
				: Maybe.Some<ISocketedChannel>(ich);
		}

		/// <summary>
		/// Uses the lower layer until the handshake is complete, the API multiplexer afterwards.
		/// </summary>
		private IAvailableDataProvider GetActualDataProvider()
		{
			// The choice is made per call from the handshake state, so a caller polling across
			// handshake completion switches from raw lower-layer bytes to decrypted bytes without
			// any extra signal.
			return
			  !Handshake.IsCompleted
				? _lowerLayerDataProvider.GetValue(MaybeOptions.Default)
				: _apiDataProvider.GetValue(MaybeOptions.Default);
		}

		/// <returns>The lower layer as an <see cref="IAvailableDataProvider"/>, or an empty value if it is not one.</returns>
		private Maybe<IAvailableDataProvider> GetLowerLayerAsDataProvider()
		{
			IAvailableDataProvider provider = (object)_lowerLayer as IAvailableDataProvider;
			return provider == null
				? Maybe<IAvailableDataProvider>.None
				: Maybe.Some<IAvailableDataProvider>(provider);
		}

		/// <returns>The API multiplexer as an <see cref="IAvailableDataProvider"/>, or an empty value if it is not one.</returns>
		private Maybe<IAvailableDataProvider> GetApiMultiplexerAsDataProvider()
		{
			IAvailableDataProvider provider = (object)_apiMultiplexer as IAvailableDataProvider;
			return provider == null
				? Maybe<IAvailableDataProvider>.None
				: Maybe.Some<IAvailableDataProvider>(provider);
		}

		private async Task<int> ReceiveAsyncInternal(ArraySegment<byte> data)
		{
			await _tlsDataFlow.Handshake.ConfigureAwait(false);
			return await _apiMultiplexer.ReceiveAsync(data).ConfigureAwait(false);
		}

		private async Task<int> SendAsyncInternal(ArraySegment<byte> data)
		{
			await _tlsDataFlow.Handshake.ConfigureAwait(false);
			return await _apiChannel.SendAsync(data).ConfigureAwait(false);
		}
		#endregion
	}
}
