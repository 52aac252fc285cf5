using System;
using System.Threading;
using System.Threading.Tasks;

namespace Rebex
{
	/// <summary>
	/// Channel provides thread-safe communication channel. 
	/// </summary>
	/// <typeparam name="T">Describes type of the partner component which uses this channel to communicate with it.</typeparam>
	internal class Channel<T> : ChannelBase
	{
		/// <summary>
		/// Name of the partner component type.
		/// </summary>
		static readonly string _partnerName = typeof(T).Name;

		/// <summary>
		/// Default friendly name of the channel.
		/// </summary>
		static readonly string _channelName = StringHelper.FormatInvariant(ChannelFriendlyNameFormat, _partnerName);

		/// <summary>
		/// Last assigned 'debug' id of the channel. It's being incremented in the
		/// instance contructor.
		/// </summary>
		static int _channelLastId = 0;

		readonly TaskCompletionSource<object> _disposedTaskSource;
		readonly AsyncSemaphore _requestLock;
		readonly TaskCompletionSource<object> _shutdownTaskSource;

		/// <summary>
		/// State of the channel.
		/// </summary>
		volatile ChannelState _channelState;

		/// <summary>
		/// <c>debugId</c> is unique ID of the channel. This ID is used only in logs and serves for debugging. It
		/// enables the reader to follow additions and removals of channel instances corresponding to the specific
		/// partner which can be useful on automatic reconnection/shutdown of the channel. The ID of the channel is
		/// unique in the whole process lifetime, we do not reset it.
		/// </summary>
		int _debugId;

		/// <summary>
		/// Tracking operation couters.
		/// </summary>
		int _readOperationInProgressCount;
		int _sendOperationInProgressCount;
		string _friendlyName;

		/// <summary>
		/// Initializes the channel.
		/// </summary>
		public Channel()
			: this(_channelName, ChannelState.Created)
		{
		}

		Channel(string friendlyName, ChannelState state)
		{
			// None is rejected so that every channel starts in a real state.
			if (state == ChannelState.None)
				throw new System.ArgumentException("state");

			// Interlocked keeps ids distinct when channels are built concurrently. The first
			// channel gets 1, the next 2, and the counter is shared by every channel of this T.
			_debugId = Interlocked.Increment(ref _channelLastId);
			// The id is appended to the name, so a name "X" with id 3 gives "X3". A null or empty
			// name falls back to the format string itself.
			_friendlyName = (string.IsNullOrEmpty(friendlyName) ? ChannelFriendlyNameFormat : friendlyName) + _debugId.ToString();
			_channelState = state;

			// A single permit with a maximum of one makes this lock mutually exclusive.
			_requestLock = new AsyncSemaphore(1, 1);
			_disposedTaskSource = new TaskCompletionSource<object>();
			_shutdownTaskSource = new TaskCompletionSource<object>();
		}

		/// <summary>
		/// The debug ID is unique for every channel instance.
		/// </summary>
		public int DebugId
		{
			get => _debugId;
			private set => _debugId = value;
		}

		/// <summary>
		/// Friendly name is an identifier which relates to the current TCP connection, used mainly for debugging purposes.
		/// </summary>
		public string FriendlyName
		{
			get => _friendlyName;
			private set => _friendlyName = value;
		}

		/// <summary>
		/// Number of read calls in progress.
		/// </summary>
		public int ReadOperationInProgressCount => Interlocked.CompareExchange(ref _readOperationInProgressCount, 0, 0);

		/// <summary>
		/// Number of send calls in progress.
		/// </summary>
		public int SendOperationInProgressCount => Interlocked.CompareExchange(ref _sendOperationInProgressCount, 0, 0);

		/// <summary>
		/// Disposes the channel, running the given logic at most once.
		/// </summary>
		/// <param name="disposeLogic">Code which releases the resources of the channel.</param>
		public async Task DisposeAsync(System.Func<Task> disposeLogic)
		{
			if (disposeLogic == null)
				throw new ArgumentNullException(nameof(disposeLogic));

			// The outer await takes the lock and runs the logic. The returned task is awaited only
			// after the lock is released, so waiting for completion never holds the lock.
			Task disposeTask = await DisposeInternalAsync(disposeLogic).ConfigureAwait(false);
			await disposeTask.ConfigureAwait(false);
		}

		/// <summary>
		/// Initiates shutdown sequence.
		/// </summary>
		internal async Task StartShutdownAsync()
		{
			await ShutdownAsync(TaskHelper.NoOpAsync).ConfigureAwait(false);
		}

		/// <summary>
		/// Shuts the channel down, running the given logic at most once.
		/// </summary>
		/// <param name="shutdownLogic">Code which shuts the channel down.</param>
		public async Task ShutdownAsync(System.Func<Task> shutdownLogic)
		{
			if (shutdownLogic == null)
				throw new ArgumentNullException(nameof(shutdownLogic));

			// Exceptions from shutdownLogic are stored in the completion source, so they surface
			// here when the returned task is awaited, not from the inner call.
			Task shutdownTask = await ShutdownInternalAsync(shutdownLogic).ConfigureAwait(false);
			await shutdownTask.ConfigureAwait(false);
		}

		/// <summary>
		/// Returns the current channel state, read under the _requestLock unless already disposed.
		/// </summary>
		public async Task<ChannelState> GetChannelStateAsync()
		{
			if (_channelState == ChannelState.Disposed)
				return _channelState;

			await _requestLock.WaitAsync().ConfigureAwait(false);
			try
			{
				// Shutdown and dispose hold the lock for their whole transition, so a read under
				// the lock never returns ShutdownInProgress or DisposeInProgress.
				return _channelState;
			}
			finally
			{
				_requestLock.Release();
			}
		}

		/// <summary>
		/// Executes passed callback protected by the _requestLock.
		/// </summary>
		/// <param name="action">Code which hadles requests to open the channel.</param>
		/// <returns>Task which completes when the underlying code is complete.</returns>
		public async Task ExecuteWithinRequestLockAsync(System.Action action)
		{
			if (action == null)
				throw new ArgumentNullException(nameof(action));

			await _requestLock.WaitAsync().ConfigureAwait(false);
			try
			{
				try
				{
					// Every exception is swallowed, so the lock is always released and the
					// returned task always succeeds.
					action();
				}
				catch (System.Exception)
				{
					// Just ignore exception
				}
			}
			finally
			{
				_requestLock.Release();
			}
		}

		/// <summary>
		/// Thows exception if the shutdown of the channel has completed.
		/// </summary>
		public void ThowExIfShutdown()
		{
			// This reads the volatile field without the lock, so it can race with a transition in
			// progress. It throws only for ShutdownCompleted, not ShutdownInProgress.
			if (_channelState == ChannelState.ShutdownCompleted)
				throw new InvalidOperationException(ChannelShutdownMessage);
		}

		/// <summary>
		/// Thows exception if current channel state is <see cref="ChannelState.Disposed"/>.
		/// </summary>
		public void ThowExIfDisposed()
		{
			if (_channelState == ChannelState.Disposed)
				throw new ObjectDisposedException(typeof(T).FullName);
		}

		public override string ToString()
		{
			return StringHelper.FormatInvariant("Id: {0}, FriendlyName: {1}, ChannelState: {2}, ReadOperationInProgressCount: {3}, SendOperationInProgressCount: {4}",
				new object[] { DebugId, FriendlyName, _channelState, ReadOperationInProgressCount, SendOperationInProgressCount });
		}
		
		/// <summary>
		/// Sets the channel state to the given state.
		/// </summary>
		/// <param name="state">Channel state to be set.</param>
		void SetChannelState(ChannelState state)
		{
			// Callers in this class set the state while holding _requestLock.
			_channelState = state;
		}

		/// <summary>
		/// Ensures dispose sequence is executed only once.
		/// </summary>
		/// <returns>Task which completes when the channel is disposed.</returns>
		async Task<Task> DisposeInternalAsync(System.Func<Task> disposeLogic)
		{
			if (_channelState == ChannelState.Disposed)
				return _disposedTaskSource.Task;

			await _requestLock.WaitAsync().ConfigureAwait(false);
			try
			{
				// Ensure dispose sequence is executed only once.
				if (_channelState == ChannelState.Disposed)
					return _disposedTaskSource.Task;

				SetChannelState(ChannelState.DisposeInProgress);

				await disposeLogic().ConfigureAwait(false);
				return _disposedTaskSource.Task;
			}
			catch (System.Exception)
			{
				// An exception from disposeLogic is swallowed. The caller sees a normal completion
				// and the state still ends as Disposed.
				return _disposedTaskSource.Task;
			}
			finally
			{
				SetChannelState(ChannelState.Disposed);
				// This runs on every path, including when disposeLogic throws, so anyone awaiting
				// the disposed task always sees it complete.
				_disposedTaskSource.TrySetResult(null);

				_requestLock.Release();
				_requestLock.Dispose();
			}
		}

		/// <summary>
		/// Ensures shutdown sequence is executed only once / only if certain conditions are met.
		/// </summary>
		/// <returns>Task which completes when the shutdown is complete, carrying exceptions, that may occur during the execution of <c>shutdownLogic</c>.</returns>
		async Task<Task> ShutdownInternalAsync(System.Func<Task> shutdownLogic)
		{
			await _requestLock.WaitAsync().ConfigureAwait(false);
			try
			{
				// Shutdown may only be requested if channel is in 'Created' state.
				if (_channelState != ChannelState.Created)
				{
					// Once the source has completed, calls made in another state get the same task
					// back. The first outcome, result or exception, stays fixed.
					if (!_shutdownTaskSource.Task.IsCompleted)
						_shutdownTaskSource.TrySetException(new InvalidOperationException("Unexpected method call."));

					return _shutdownTaskSource.Task;
				}

				SetChannelState(ChannelState.ShutdownInProgress);

				await shutdownLogic().ConfigureAwait(false);
				return _shutdownTaskSource.Task;
			}
			catch (System.Exception ex)
			{
				// TrySetException keeps the first stored exception. After a fault, the
				// TrySetResult in the finally block has no effect.
				_shutdownTaskSource.TrySetException(ex);
				return _shutdownTaskSource.Task;
			}
			finally
			{
				SetChannelState(ChannelState.ShutdownCompleted);
				// This sets the result only if no exception was stored. Repeated calls do no harm
				// because TrySet returns false on a completed source.
				_shutdownTaskSource.TrySetResult(null);

				_requestLock.Release();
			}
		}

		/// <summary>
		/// The counters have no lower bound. More decrements than increments make them negative.
		/// </summary>
		public int IncrementReadOperationCount() => Interlocked.Increment(ref _readOperationInProgressCount);
		public int IncrementSendOperationCount() => Interlocked.Increment(ref _sendOperationInProgressCount);

		public int DecrementReadOperationCount() => Interlocked.Decrement(ref _readOperationInProgressCount);
		public int DecrementSendOperationCount() => Interlocked.Decrement(ref _sendOperationInProgressCount);

		/// <summary>
		/// Creates new instance of <c>Channel</c> in the given state. This simulates reconnection.
		/// </summary>
		/// <returns>Representation of new channel.</returns>
		public Channel<T> CloneFor(ChannelState state)
		{
			// The new channel takes the default name as its name base. It also gets a new id,
			// its own lock and completion sources, and counters starting at zero.
			return new Channel<T>(_channelName, state);
		}
	}
}
