/*
 * Read, write and idle timeouts of a connection, both as spans and as milliseconds, where -1
 * means no limit. WithTimeouts makes a copy with some values replaced; jdhta holds the defaults,
 * with no limit on any of them.
 */
using System;
using System.Threading;

namespace galnovex
{
	internal class hesqh
	{
		private readonly TimeSpan readTimeout;
		private readonly TimeSpan writeTimeout;
		private readonly TimeSpan idleTimeout;

		/// <summary>
		/// Default timeouts: no limit on reading, writing or idling.
		/// </summary>
		public static readonly jwpex jdhta = new jwpex(-1);

		public hesqh(TimeSpan readTimeout, TimeSpan writeTimeout, TimeSpan idleTimeout)
		{
			this.readTimeout = readTimeout;
			this.writeTimeout = writeTimeout;
			this.idleTimeout = idleTimeout;
		}

		/// <summary>
		/// Without an idle timeout given, idling has no limit.
		/// </summary>
		public hesqh(TimeSpan readTimeout, TimeSpan writeTimeout)
			: this(readTimeout, writeTimeout, Timeout.InfiniteTimeSpan)
		{
		}

		public hesqh(int readTimeout, int writeTimeout, int idleTimeout)
			: this(ToSpan(readTimeout), ToSpan(writeTimeout), ToSpan(idleTimeout))
		{
		}

		public hesqh(int readTimeout, int writeTimeout)
			: this(ToSpan(readTimeout), ToSpan(writeTimeout))
		{
		}

		/// <summary>
		/// One value for reading and writing; idling has no limit.
		/// </summary>
		public hesqh(TimeSpan timeout)
			: this(timeout, timeout)
		{
		}

		public hesqh(int timeout)
			: this(ToSpan(timeout), ToSpan(timeout))
		{
		}

		public virtual TimeSpan ReadTimeoutSpan
		{
			get { return readTimeout; }
		}

		public virtual TimeSpan WriteTimeoutSpan
		{
			get { return writeTimeout; }
		}

		/// <summary>
		/// The idle timeout, which bounds waits for the peer.
		/// </summary>
		public virtual TimeSpan odkzn
		{
			get { return idleTimeout; }
		}

		/// <summary>
		/// The read timeout in milliseconds, -1 for no limit.
		/// </summary>
		public virtual int lltoa
		{
			get { return ToMilliseconds(readTimeout); }
		}

		/// <summary>
		/// The write timeout in milliseconds, -1 for no limit.
		/// </summary>
		public virtual int wxhyq
		{
			get { return ToMilliseconds(writeTimeout); }
		}

		/// <summary>
		/// The write timeout in milliseconds with 0 and negatives mapped to -1 (no limit).
		/// </summary>
		public int cdgcb
		{
			get { return jwpex.NormalizeInfinite(wxhyq); }
		}

		/// <summary>
		/// The bound on waiting for the channel to close while it is disposed: closing sends the
		/// close notification, so the write timeout applies.
		/// </summary>
		public TimeSpan dgiii
		{
			get { return WriteTimeoutSpan; }
		}

		public virtual int IdleTimeout
		{
			get { return ToMilliseconds(idleTimeout); }
		}

		/// <summary>
		/// A copy of these timeouts (as this object reports them) with the given values, in
		/// milliseconds, put in place of the current ones; a null keeps the current value.
		/// </summary>
		public hesqh WithTimeouts(int? readTimeout, int? writeTimeout, int? idleTimeout)
		{
			return new hesqh(
				readTimeout.HasValue ? ToSpan(readTimeout.Value) : ReadTimeoutSpan,
				writeTimeout.HasValue ? ToSpan(writeTimeout.Value) : WriteTimeoutSpan,
				idleTimeout.HasValue ? ToSpan(idleTimeout.Value) : odkzn);
		}

		/// <summary>
		/// 0 and negative values mean no limit.
		/// </summary>
		private static TimeSpan ToSpan(int milliseconds)
		{
			return milliseconds > 0 ? TimeSpan.FromMilliseconds(milliseconds) : Timeout.InfiniteTimeSpan;
		}

		/// <summary>
		/// Negative spans (such as the infinite one) and spans too long for an int of milliseconds
		/// mean no limit, -1.
		/// </summary>
		private static int ToMilliseconds(TimeSpan span)
		{
			if (span < TimeSpan.Zero || span.TotalMilliseconds > int.MaxValue)
				return -1;

			return (int)span.TotalMilliseconds;
		}
	}
}
