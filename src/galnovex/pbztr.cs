/*
 * State of a TLS data channel: started (zkpmh), able to send (njjtn) or receive, idle (glrgc,
 * nrwxd), closing (ssnra), closed (ijygd, xhjfg, kpgmj), stopped (odtqk), disposed (xcdza, wsnti,
 * ktojc) and its first error (wcwzi); xmstr, qhzwi and uxnck throw when the channel cannot be used.
 */
namespace galnovex
{
	using System;
	using System.Threading.Tasks;

	/// <summary>
	/// Tracks the state of a bidirectional data channel.
	/// </summary>
	internal sealed class pbztr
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

		public pbztr()
		{
			this.disposingFlag = new yymrw();
			this.startedFlag = new yymrw();
			this.stoppedFlag = new yymrw();
			this.closingFlag = new yymrw();
			this.abortingFlag = new yymrw();
			this.nrwxd = new yymrw();
			this.disposed = new fifjs<object>();
			this.closed = new fifjs<int>();
			// A new channel can neither send nor receive until zkpmh succeeds.
			this.CanReceive = this.njjtn = false;
			this.wcwzi = rhmoy<Exception>.tlfzp;
			this.glrgc = false;
		}

		public bool CanReceive { get; set; }

		public bool njjtn { get; set; }

		public bool IsFaulted { get; private set; }

		public bool glrgc
		{
			get { return this.isIdle; }
			set
			{
				// The idle signal is raised only on a change from busy to idle while sending is
				// still allowed and no error has been recorded.
				if (!this.isIdle && value && this.njjtn)
				{
					if (this.wcwzi.NoValue)
					{
						this.nrwxd.xwqpj();
					}
				}
				this.isIdle = value;
			}
		}

		public Task ktojc
		{
			get { return this.disposed.qqeqn; }
		}

		public void gljbl(Exception error = null)
		{
			// Only the first error is kept; later errors still mark the channel faulted but do not
			// replace it.
			if (error != null)
			{
				if (this.wcwzi.NoValue)
				{
					this.wcwzi = (rhmoy<Exception>)error;
				}
				this.IsFaulted = true;
			}
			this.njjtn = false;
		}

		public void umncg()
		{
			this.CanReceive = false;
		}

		/// <summary>
		/// Only the first successful call opens both directions; later calls return false and
		/// change nothing.
		/// </summary>
		public bool zkpmh()
		{
			bool started = this.startedFlag.xwqpj();
			if (started)
			{
				this.njjtn = this.CanReceive = true;
			}
			return started;
		}

		/// <summary>
		/// Only the first successful call closes both directions; later calls return false.
		/// </summary>
		public bool odtqk()
		{
			bool stopped = this.stoppedFlag.xwqpj();
			if (stopped)
			{
				this.njjtn = this.CanReceive = false;
			}
			return stopped;
		}

		/// <summary>
		/// Marks the channel as in use, which raises nrwxd when it can send and has no error.
		/// </summary>
		public void fcqyu()
		{
			this.glrgc = true;
		}

		public bool ssnra()
		{
			return this.closingFlag.xwqpj();
		}

		public bool TryMarkAborting()
		{
			return this.abortingFlag.xwqpj();
		}

		/// <summary>
		/// True once closing has begun (ssnra succeeded); a request for the available byte count
		/// then skips the receive check.
		/// </summary>
		public bool fmfrj
		{
			get { return this.closingFlag.ybhbw; }
		}

		public bool IsStarted
		{
			get { return this.startedFlag.ybhbw; }
		}

		public Task xhjfg
		{
			get { return this.closed.qqeqn; }
		}

		public fifjs<int> kpgmj
		{
			get { return this.closed; }
		}

		public yymrw nrwxd { get; private set; }

		public rhmoy<Exception> wcwzi { get; set; }

		public void Close()
		{
			this.gljbl(null);
			this.umncg();
		}

		public bool xcdza()
		{
			return this.disposingFlag.xwqpj();
		}

		public void uxnck<TObject>()
		{
			// Disposal is read from the completion task, so the check stays true after
			// wsnti completes it.
			if (this.disposed.qqeqn.IsCompleted)
			{
				throw new ObjectDisposedException(typeof(TObject).FullName);
			}
		}

		public void uxnck<TObject>(string message)
		{
			if (this.disposed.qqeqn.IsCompleted)
			{
				throw new ObjectDisposedException(typeof(TObject).FullName, message);
			}
		}

		public void xmstr(Func<Exception, Exception> createException)
		{
			if (!this.njjtn)
			{
				throw createException(new InvalidOperationException(SendChannelInvalidMessage));
			}
		}

		public void qhzwi(Func<Exception, Exception> createException)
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

		public void wsnti()
		{
			this.disposed.bwsdw(null);
		}

		public void ijygd()
		{
			// Sending is closed before the closed task completes, so code that continues on
			// xhjfg already sees njjtn as false.
			this.gljbl(null);
			this.closed.bwsdw(0);
		}
	}
}
