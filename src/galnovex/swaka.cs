/*
 * One operation of the TLS channel (ewqgn): a read (lyncd), a write (hriac) or a deferred item,
 * with its kind (utara), buffer (izgkn), completion (qdspb, awaited through iogar), channel id
 * (wgjgd), operation key (bfqyo), cancellation (ydabc, nkhik) and timeout (qcgza). The first of
 * lcppm, ajpvq, oyfqc and cwxli ends the operation (hemjc decides which; eoepq keeps the result
 * lcppm gave); errors are collected in vxlld even after that. iaifl counts the parts of a record still to come (tzmlt adds, zsfvj
 * takes one). tczgk fills a reused operation anew; ocmym releases its resources (nyykd) and
 * clears it (cgdxt) when its context is released.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace galnovex
{
	internal abstract class swaka : ewqgn
	{
		private readonly object gate = new object();

		private List<Exception> errors;

		private qltvh kind;

		private twqcv<byte> buffer;

		private fifjs<int> completion;

		private int channelId;

		private long key;

		private CancellationToken token;

		private CancellationTokenSource tokenSource;

		private TimeSpan timeout;

		private int finished;

		private int released;

		private int pending;

		private int? result;

		/// <summary>
		/// Creates an operation with all its values.
		/// </summary>
		/// <param name="kind">The kind of the operation.</param>
		/// <param name="buffer">The buffer read into or written from.</param>
		/// <param name="completion">The completion ended with the result; may be null.</param>
		/// <param name="channelId">The id of the channel.</param>
		/// <param name="key">The key of the operation within the channel.</param>
		/// <param name="token">The cancellation token.</param>
		/// <param name="tokenSource">The source the operation's cancellation comes from.</param>
		/// <param name="timeout">The timeout in milliseconds; a negative value means none.</param>
		protected swaka(qltvh kind, twqcv<byte> buffer, fifjs<int> completion, int channelId, long key, CancellationToken token, CancellationTokenSource tokenSource, int timeout)
		{
			this.tczgk(kind, buffer, completion, channelId, key, token, tokenSource, timeout);
		}

		/// <summary>
		/// Creates an operation with a completion of its own and no timeout; it takes its token from
		/// the source.
		/// </summary>
		protected swaka(qltvh kind, twqcv<byte> buffer, int channelId, long key, CancellationTokenSource tokenSource)
			: this(kind, buffer, new fifjs<int>(), channelId, key, tokenSource != null ? tokenSource.Token : CancellationToken.None, tokenSource, -1)
		{
		}

		/// <summary>
		/// Creates an empty operation; tczgk fills it before use.
		/// </summary>
		protected swaka()
		{
			this.pending = 1;
		}

		public Task<int> iogar
		{
			get
			{
				fifjs<int> current = this.completion;
				return current != null ? current.qqeqn : null;
			}
		}

		public twqcv<byte> izgkn
		{
			get { return this.buffer; }
		}

		public long bfqyo
		{
			get { return this.key; }
		}

		public CancellationToken ydabc
		{
			get { return this.token; }
		}

		/// <summary>
		/// True when the operation has no buffer of its own to fill, so received data is queued
		/// on the channel instead of copied.
		/// </summary>
		public bool ycapk
		{
			get { return this.buffer.uvgli; }
		}

		/// <summary>
		/// The number of parts of the current record still to come, this one included.
		/// </summary>
		public int iaifl
		{
			get { return Volatile.Read(ref this.pending); }
		}

		public int wgjgd
		{
			get { return this.channelId; }
		}

		public qltvh utara
		{
			get { return this.kind; }
		}

		public TimeSpan qcgza
		{
			get { return this.timeout; }
		}

		/// <summary>
		/// The errors recorded for the operation, in the order they came.
		/// </summary>
		public IEnumerable<Exception> vxlld
		{
			get
			{
				lock (this.gate)
				{
					return this.errors != null ? this.errors.ToArray() : new Exception[0];
				}
			}
		}

		/// <summary>
		/// The recorded error: none, the only one, or all of them together when there are several.
		/// </summary>
		public rhmoy<Exception> fdqlq
		{
			get
			{
				lock (this.gate)
				{
					if (this.errors == null || this.errors.Count == 0)
						return rhmoy<Exception>.tlfzp;
					if (this.errors.Count == 1)
						return new rhmoy<Exception>(this.errors[0]);
					return new rhmoy<Exception>(new AggregateException(this.errors.ToArray()));
				}
			}
		}

		/// <summary>
		/// The result the operation was ended with through lcppm; null while it runs or when it
		/// ended otherwise.
		/// </summary>
		public int? eoepq
		{
			get { return this.result; }
		}

		public fifjs<int> qdspb
		{
			get { return this.completion; }
		}

		public CancellationTokenSource nkhik
		{
			get { return this.tokenSource; }
		}

		/// <summary>
		/// True once the operation has ended.
		/// </summary>
		public bool fshtj
		{
			get { return Volatile.Read(ref this.finished) != 0; }
		}

		/// <summary>
		/// Ends the operation with the given outcome: an error or a result.
		/// </summary>
		public void oyfqc(ofrid<Exception, int> handler)
		{
			handler.yuqzd<bool>(error => { this.ajpvq(error); return true; }, result => { this.lcppm(result); return true; });
		}

		/// <summary>
		/// Records the error and, unless the operation has already ended, ends it with the error.
		/// </summary>
		public void ajpvq(Exception exception)
		{
			this.bgefs(exception);
			if (this.hemjc())
			{
				fifjs<int> current = this.completion;
				if (current != null)
					current.wbgyt(exception);
			}
		}

		/// <summary>
		/// Ends the operation with the result unless it has already ended.
		/// </summary>
		public void lcppm(int value)
		{
			if (this.hemjc())
			{
				this.result = value;
				fifjs<int> current = this.completion;
				if (current != null)
					current.bwsdw(value);
			}
		}

		/// <summary>
		/// Ends the operation as cancelled unless it has already ended.
		/// </summary>
		public void cwxli()
		{
			if (this.hemjc())
			{
				fifjs<int> current = this.completion;
				if (current != null)
					current.sesds();
			}
		}

		/// <summary>
		/// Records an error without ending the operation.
		/// </summary>
		public void bgefs(Exception exception)
		{
			if (exception == null)
				throw new ArgumentNullException("exception");
			lock (this.gate)
			{
				if (this.errors == null)
					this.errors = new List<Exception>();
				this.errors.Add(exception);
			}
		}

		/// <summary>
		/// Marks the operation ended; true only for the call that ended it.
		/// </summary>
		public bool hemjc()
		{
			return Interlocked.CompareExchange(ref this.finished, 1, 0) == 0;
		}

		/// <summary>
		/// Adds parts still to come of the current record; returns the new count.
		/// </summary>
		public int tzmlt(int value)
		{
			return Interlocked.Add(ref this.pending, value);
		}

		/// <summary>
		/// Takes one part of the current record off the count; returns the new count.
		/// </summary>
		public int zsfvj()
		{
			return Interlocked.Decrement(ref this.pending);
		}

		/// <summary>
		/// Releases the operation's resources once and clears it for its next use.
		/// </summary>
		public void ocmym()
		{
			if (Interlocked.Exchange(ref this.released, 1) == 0)
				this.nyykd();
			this.cgdxt();
		}

		/// <summary>
		/// Drops the operation's hold on its buffer once the data in it has been handled.
		/// </summary>
		public void cgphp()
		{
			this.buffer = twqcv<byte>.nmkwy;
		}

		/// <summary>
		/// Fills the operation anew, so a reused operation starts like a new one.
		/// </summary>
		protected void tczgk(qltvh kind, twqcv<byte> buffer, fifjs<int> completion, int channelId, long key, CancellationToken token, CancellationTokenSource tokenSource, int timeout)
		{
			this.kind = kind;
			this.buffer = buffer;
			this.completion = completion;
			this.channelId = channelId;
			this.key = key;
			this.token = token;
			this.tokenSource = tokenSource;
			this.timeout = timeout < 0 ? Timeout.InfiniteTimeSpan : TimeSpan.FromMilliseconds(timeout);
			lock (this.gate)
			{
				if (this.errors != null)
					this.errors.Clear();
			}
			this.result = null;
			Volatile.Write(ref this.pending, 1);
			Volatile.Write(ref this.released, 0);
			Volatile.Write(ref this.finished, 0);
		}

		/// <summary>
		/// Clears what the operation holds; runs after nyykd when its context is released.
		/// </summary>
		protected virtual void cgdxt()
		{
		}

		/// <summary>
		/// Gives back the resources the operation holds; runs once per use.
		/// </summary>
		protected virtual void nyykd()
		{
			this.cgphp();
		}
	}
}
