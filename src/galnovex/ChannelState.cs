namespace galnovex
{
	using System;
	using System.Threading.Tasks;

	/// <summary>
	/// Tracks the state of a bidirectional data channel.
	/// </summary>
	internal sealed class ChannelState
	{
		public const string SendChannelInvalidMessage = "Could not send data. (Send) channel is invalid/disposed.";
		public const string ReceiveChannelInvalidMessage = "Could not receive data. (Receive) channel is invalid/disposed.";
		public const string NotStartedMessage = "The channel is not started. Call method Start first.";

		private readonly yymrw disposingFlag;
		private readonly yymrw startedFlag;
		private readonly yymrw stoppedFlag;
		private readonly fifjs<object> disposed;
		private readonly yymrw closingFlag;
		private readonly yymrw abortingFlag;
		private readonly fifjs<int> closed;
		private bool isIdle;

		public ChannelState()
		{
			this.disposingFlag = new yymrw();
			this.startedFlag = new yymrw();
			this.stoppedFlag = new yymrw();
			this.closingFlag = new yymrw();
			this.abortingFlag = new yymrw();
			this.IdleSignal = new yymrw();
			this.disposed = new fifjs<object>();
			this.closed = new fifjs<int>();
			// A new channel can neither send nor receive until TryStart succeeds.
			this.CanReceive = this.CanSend = false;
			this.Error = rhmoy<Exception>.tlfzp;
			this.IsIdle = false;
		}

		public bool CanReceive { get; set; }

		public bool CanSend { get; set; }

		public bool IsFaulted { get; private set; }

		public bool IsIdle
		{
			get { return this.isIdle; }
			set
			{
				// The idle signal is raised only on a change from busy to idle while sending is
				// still allowed and no error has been recorded.
				if (!this.isIdle && value && this.CanSend)
				{
					if (this.Error.jjcvu)
					{
						this.IdleSignal.xwqpj();
					}
				}
				this.isIdle = value;
			}
		}

		public Task DisposedTask
		{
			get { return this.disposed.qqeqn; }
		}

		public void CloseSend(Exception error = null)
		{
			// Only the first error is kept; later errors still mark the channel faulted but do not
			// replace it.
			if (error != null)
			{
				if (this.Error.jjcvu)
				{
					this.Error = (rhmoy<Exception>)error;
				}
				this.IsFaulted = true;
			}
			this.CanSend = false;
		}

		public void CloseReceive()
		{
			this.CanReceive = false;
		}

		/// <summary>
		/// Only the first successful call opens both directions; later calls return false and
		/// change nothing.
		/// </summary>
		public bool TryStart()
		{
			bool started = this.startedFlag.xwqpj();
			if (started)
			{
				this.CanSend = this.CanReceive = true;
			}
			return started;
		}

		/// <summary>
		/// Only the first successful call closes both directions; later calls return false.
		/// </summary>
		public bool TryStop()
		{
			bool stopped = this.stoppedFlag.xwqpj();
			if (stopped)
			{
				this.CanSend = this.CanReceive = false;
			}
			return stopped;
		}

		public bool TryMarkClosing()
		{
			return this.closingFlag.xwqpj();
		}

		public bool TryMarkAborting()
		{
			return this.abortingFlag.xwqpj();
		}

		public bool IsStarted
		{
			get { return this.startedFlag.ybhbw; }
		}

		public Task ClosedTask
		{
			get { return this.closed.qqeqn; }
		}

		public fifjs<int> ClosedCompletion
		{
			get { return this.closed; }
		}

		public yymrw IdleSignal { get; private set; }

		public rhmoy<Exception> Error { get; set; }

		public void Close()
		{
			this.CloseSend(null);
			this.CloseReceive();
		}

		public bool TryMarkDisposing()
		{
			return this.disposingFlag.xwqpj();
		}

		public void ThrowIfDisposed<TObject>()
		{
			// Disposal is read from the completion task, so the check stays true after
			// MarkDisposed completes it.
			if (this.disposed.qqeqn.IsCompleted)
			{
				throw new ObjectDisposedException(typeof(TObject).FullName);
			}
		}

		public void ThrowIfDisposed<TObject>(string message)
		{
			if (this.disposed.qqeqn.IsCompleted)
			{
				throw new ObjectDisposedException(typeof(TObject).FullName, message);
			}
		}

		public void EnsureCanSend(Func<Exception, Exception> createException)
		{
			if (!this.CanSend)
			{
				throw createException(new InvalidOperationException(SendChannelInvalidMessage));
			}
		}

		public void EnsureCanReceive(Func<Exception, Exception> createException)
		{
			if (!this.CanReceive)
			{
				throw createException(new InvalidOperationException(ReceiveChannelInvalidMessage));
			}
		}

		public void EnsureStarted(Func<Exception, Exception> createException)
		{
			if (!this.startedFlag.ybhbw)
			{
				throw createException(new InvalidOperationException(NotStartedMessage));
			}
		}

		public void MarkDisposed()
		{
			this.disposed.bwsdw(null);
		}

		public void MarkClosed()
		{
			// Sending is closed before the closed task completes, so code that continues on
			// ClosedTask already sees CanSend as false.
			this.CloseSend(null);
			this.closed.bwsdw(0);
		}
	}
}
