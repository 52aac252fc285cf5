/*
 * Forwards send, receive, shutdown and dispose to a TCP channel that a supplied factory builds
 * only on first use. Creation goes through Lazy<T>, so concurrent first calls run the factory
 * once. Shutdown never creates the channel, and dispose creates it only when the
 * UnwrapInnerChannel flag is set. dnlqx searches the inner chain for a requested interface.
 */
using System;
using System.Threading.Tasks;
using galnovex;

namespace Rebex.TinyWebServer
{
	/// <summary>
	/// A channel that forwards all operations to an underlying channel which is created lazily on first use.
	/// </summary>
	class YopChannel : kgcaa, txvot
	{
		/// <summary>
		/// Only UnwrapInnerChannel is tested, in HandleDisposeAndUnwrapInnerChannel.
		/// </summary>
		private readonly YopChannelFlags flags;

		private readonly Lazy<kgcaa> _getChannel;

		/// <summary>
		/// Initializes a new instance of <see cref="YopChannel"/> class with a function to create channel, none flags.
		/// </summary>
		public YopChannel(Func<kgcaa> createChannelFunc) : this(createChannelFunc, YopChannelFlags.None)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="YopChannel"/> class with a function to create channel and flags
		/// </summary>
		public YopChannel(Func<kgcaa> createChannelFunc, YopChannelFlags flags)
		{
			if (createChannelFunc == null)
				throw new ArgumentNullException("createChannelFunc");

			// A Lazy<T> built from a factory alone uses ExecutionAndPublication, so the factory
			// runs at most once even under concurrent first access. If the factory throws, that
			// exception is cached and thrown again on every later Value access.
			_getChannel = new Lazy<kgcaa>(createChannelFunc);

			this.flags = flags;
		}

		/// <summary>
		/// Has the underlying channel been created?
		/// </summary>
		public bool IsChannelCreated { get { return _getChannel.IsValueCreated; } }


		/// <summary>
		/// Disposes the underlying channel.
		/// </summary>
		public void Dispose()
		{
			// Without the flag, disposing a channel that was never created does nothing. With the
			// flag, reading Value below runs the factory just so the new channel can be disposed.
			if (!_getChannel.IsValueCreated && !HandleDisposeAndUnwrapInnerChannel())
				return;

			_getChannel.Value.Dispose();
		}

		/// <summary>
		/// Asynchronously disposes the underlying channel, or returns a completed task if there is nothing to dispose.
		/// </summary>
		public Task DisposeAsync()
		{
			// Same rule as Dispose, returning a completed task instead of disposing.
			if (!_getChannel.IsValueCreated && !HandleDisposeAndUnwrapInnerChannel())
				return TaskUtility.CompletedTask;

			// return async task
			return _getChannel.Value.DisposeAsync();
		}

		/// <summary>
		/// Receives data from the underlying channel. 
		/// </summary>
		public Task<int> ReceiveAsync(ArraySegment<byte> data)
		{
			return _getChannel.Value.ReceiveAsync(data);
		}

		/// <summary>
		/// Sends data to the underlying channel. 
		/// </summary>
		public Task<int> SendAsync(ArraySegment<byte> data)
		{
			return _getChannel.Value.SendAsync(data);
		}

		/// <summary>
		/// Asynchronously shuts down the underlying channel.
		/// </summary>
		/// <returns>A task that represents the asynchronous shutdown operation.</returns>
		public Task ShutdownAsync()
		{
			// Shutdown never triggers creation; with no channel it returns TaskUtility.EmptyTask.
			if (!_getChannel.IsValueCreated)
				return TaskUtility.EmptyTask;

			return _getChannel.Value.ShutdownAsync();
		}

		/// <summary>
		/// Forces this instance to create the underlying channel
		/// </summary>
		public void ForceCreateChannel()
		{
			// Reading Value is what runs the factory; the local is not used otherwise.
			var dummy = _getChannel.Value;
		}

		/// <summary>
		/// Gets the underlying channel, creating it if needed.
		/// </summary>
		public kgcaa Channel => _getChannel.Value;

		private bool HandleDisposeAndUnwrapInnerChannel()
		{
			return (flags & YopChannelFlags.UnwrapInnerChannel) != 0;
		}

		/// <summary>
		/// strongly typed dnlqx (resolution by type match recursive in chain)
		/// </summary>
		public TInterface dnlqx<TInterface>() where TInterface : class
		{
			// Reading Channel creates the inner channel if needed. Providers further down the
			// chain are asked first, so a deeper match wins over the direct cast below.
			var that = Channel as txvot;
			if (that != null)
			{
				TInterface result = that.dnlqx<TInterface>();
				if (result != null)
					return result;
			}

			return (Channel as TInterface);
		}
	}
}
