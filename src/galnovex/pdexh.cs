/*
 * Counts records read and written. Once a count reaches the limit dimyr, it passes kuaom (reads)
 * or heitg (writes) to the notification's bwsdw, and yhwiy exposes that notification's task. yuyht
 * and dzvaw make this counter one half of a SplitRecordCounter and set the wrapped flag qzzjm, so
 * this counter's own Dispose leaves its notification alone; the split clears that flag before
 * disposing its halves. NullRecordCounter, shared through btruh, counts nothing.
 */
using System;
using System.Threading.Tasks;
using Rebex.Net.Tls13;

namespace galnovex
{
	internal class pdexh : rvwbu, bnmqy, tfblb, vefmy, IDisposable
	{
		private ulong readRecordsCount;

		private ulong writeRecordsCount;

		private fifjs<qltvh> keyUpdateNotification;

		private bool isWrapped;

		private ulong maxRecordsLimitBeforeKeyUpdate;

		public static pdexh btruh
		{
			get { return nullRecordCounter; }
		}

		public pdexh()
			: this(0, 0, ulong.MaxValue)
		{
		}

		public pdexh(ulong maxPossibleRecordCounter)
			: this(0, 0, maxPossibleRecordCounter)
		{
		}

		private pdexh(ulong readRecordsCount, ulong writeRecordsCount, ulong maxRecordsLimitBeforeKeyUpdate)
		{
			this.readRecordsCount = readRecordsCount;
			this.writeRecordsCount = writeRecordsCount;
			this.dimyr = maxRecordsLimitBeforeKeyUpdate;
			vinnh = new fifjs<qltvh>();
			qzzjm = false;
		}

		public virtual ulong bcspl
		{
			get { return readRecordsCount; }
		}

		public virtual ulong tanjb
		{
			get { return writeRecordsCount; }
		}

		protected fifjs<qltvh> vinnh
		{
			get { return keyUpdateNotification; }
			private set { keyUpdateNotification = value; }
		}

		protected bool qzzjm
		{
			get { return isWrapped; }
			private set { isWrapped = value; }
		}

		/// <summary>
		/// Lets Dispose act on the notification again; SplitRecordCounter calls it on each half
		/// before disposing that half.
		/// </summary>
		public void bvplt()
		{
			qzzjm = false;
		}

		/// <summary>
		/// Throws rather than wrap past ulong.MaxValue. With limit 3, the third call returns 3 and
		/// calls bwsdw with kuaom, and every later call repeats that.
		/// </summary>
		public virtual ulong htovh()
		{
			if (readRecordsCount == ulong.MaxValue)
			{
				throw new Tls13Exception("TLS 1.3 Record counter overflow.");
			}

			readRecordsCount++;
			if (readRecordsCount >= dimyr)
			{
				vinnh.bwsdw(qltvh.kuaom);
			}

			return readRecordsCount;
		}

		public virtual ulong jwxfp()
		{
			if (writeRecordsCount == ulong.MaxValue)
			{
				throw new Tls13Exception("TLS 1.3 Record counter overflow.");
			}

			writeRecordsCount++;
			if (writeRecordsCount >= dimyr)
			{
				vinnh.bwsdw(qltvh.heitg);
			}

			return writeRecordsCount;
		}

		public virtual ulong dimyr
		{
			get { return maxRecordsLimitBeforeKeyUpdate; }
			private set { maxRecordsLimitBeforeKeyUpdate = value; }
		}

		public virtual Task<qltvh> yhwiy
		{
			get { return vinnh.qqeqn; }
		}

		public override string ToString()
		{
			return vsbil.necsc("ReadRecordsCount: {0}, WriteRecordsCount: {1}, MaxRecordLimitBeforeKeyUpdate: {2}", bcspl, tanjb, dimyr);
		}

		/// <summary>
		/// Each argument replaces one value, and the copy gets a fresh notification and starts
		/// unwrapped; rekzw(readRecords: 0), for example, keeps the write count and limit but
		/// restarts reads.
		/// </summary>
		public pdexh rekzw(ulong? readRecords = null, ulong? writeRecords = null, ulong? maxRecordsLimitBeforeKeyUpdate = null)
		{
			ulong readRecordsCount = readRecords ?? this.readRecordsCount;
			ulong writeRecordsCount = writeRecords ?? this.writeRecordsCount;
			ulong maxRecordsLimitBeforeKeyUpdate2 = maxRecordsLimitBeforeKeyUpdate ?? this.dimyr;

			return new pdexh(readRecordsCount, writeRecordsCount, maxRecordsLimitBeforeKeyUpdate2);
		}

		/// <summary>
		/// This counter becomes the read half and the other half is new; dzvaw does the same for
		/// the write half.
		/// </summary>
		public virtual pdexh yuyht()
		{
			qzzjm = true;
			return new SplitRecordCounter(this, null);
		}

		public virtual pdexh dzvaw()
		{
			qzzjm = true;
			return new SplitRecordCounter(null, this);
		}

		public virtual pdexh hqcit()
		{
			return rekzw();
		}

		public void Dispose()
		{
			ltenx(true);
		}

		/// <summary>
		/// Skipped while wrapped or once the notification task has completed; otherwise sesds
		/// handles the pending notification.
		/// </summary>
		protected virtual void ltenx(bool disposing)
		{
			if (!qzzjm && !vinnh.qqeqn.IsCompleted)
			{
				vinnh.sesds();
			}
		}

		private static readonly pdexh nullRecordCounter = new NullRecordCounter();

		private class SplitRecordCounter : pdexh
		{
			private readonly pdexh readCounter;

			private readonly pdexh writeCounter;

			private readonly fifjs<qltvh> notification;

			/// <summary>
			/// Needs at least one argument; the missing half is a new counter with the other half's
			/// limit.
			/// </summary>
			public SplitRecordCounter(pdexh readRecords = null, pdexh writeRecords = null)
			{
				readCounter = readRecords ?? new pdexh(writeRecords.dimyr);
				writeCounter = writeRecords ?? new pdexh(readRecords.dimyr);
				notification = new fifjs<qltvh>();
			}

			public override ulong bcspl
			{
				get { return readCounter.bcspl; }
			}

			public override ulong tanjb
			{
				get { return writeCounter.tanjb; }
			}

			/// <summary>
			/// The split's own notification fires only on the call where the read half's task first
			/// completes, even though the half keeps calling bwsdw on later reads.
			/// </summary>
			public override ulong htovh()
			{
				bool wasNotifiedBefore = readCounter.yhwiy.IsCompleted;
				ulong result = readCounter.htovh();
				if (readCounter.yhwiy.IsCompleted && !wasNotifiedBefore)
				{
					notification.bwsdw(qltvh.kuaom);
				}

				return result;
			}

			public override ulong jwxfp()
			{
				bool wasNotifiedBefore = writeCounter.yhwiy.IsCompleted;
				ulong result = writeCounter.jwxfp();
				if (writeCounter.yhwiy.IsCompleted && !wasNotifiedBefore)
				{
					notification.bwsdw(qltvh.heitg);
				}

				return result;
			}

			public override ulong dimyr
			{
				get { return readCounter.dimyr; }
			}

			/// <summary>
			/// Copies both halves, keeping the split shape with fresh notifications.
			/// </summary>
			public override pdexh hqcit()
			{
				return new SplitRecordCounter(readCounter.hqcit(), writeCounter.hqcit());
			}

			public override Task<qltvh> yhwiy
			{
				get { return notification.qqeqn; }
			}

			/// <summary>
			/// Does nothing if this split was itself wrapped. Otherwise it disposes its base
			/// notification, then disposes each half after clearing that half's wrapped flag.
			/// </summary>
			protected override void ltenx(bool disposing)
			{
				if (!qzzjm)
				{
					base.ltenx(disposing);

					writeCounter.bvplt();
					writeCounter.Dispose();

					readCounter.bvplt();
					readCounter.Dispose();
				}
			}
		}

		private class NullRecordCounter : pdexh
		{
			public override ulong bcspl
			{
				get { return 0; }
			}

			public override ulong tanjb
			{
				get { return 0; }
			}

			public override ulong htovh()
			{
				return 0;
			}

			public override ulong jwxfp()
			{
				return 0;
			}

			public override ulong dimyr
			{
				get { return 0; }
			}

			public override Task<qltvh> yhwiy
			{
				get { return gxrzd.soidp<qltvh>(qltvh.drrtx); }
			}

			public override string ToString()
			{
				return "NullRecordCounter";
			}

			/// <summary>
			/// Returns the same instance without setting qzzjm, so the shared btruh is never marked
			/// wrapped.
			/// </summary>
			public override pdexh yuyht()
			{
				return this;
			}

			public override pdexh dzvaw()
			{
				return this;
			}

			/// <summary>
			/// rekzw reads zero counts and this class's limit 0, so a copy is an ordinary pdexh
			/// whose first increment already reaches its limit.
			/// </summary>
			public override pdexh hqcit()
			{
				return base.hqcit();
			}

			protected override void ltenx(bool disposing)
			{
			}
		}
	}
}
