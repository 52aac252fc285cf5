/*
 * Keeps a size-bounded queue of tickets alongside the base class's ticket dictionary (iyvhz).
 * Tickets made by trsdo are queued unless their flags carry pfewu, and tickets returned by cxzhv
 * are passed to the queue's oqrle. Once the queue count exceeds maxItems plus maxItemsTolerance, a
 * single background Cleanup runs. It first purges tickets whose ceqef (expired) or ifuri is true,
 * then takes entries from the queue with zqrxt until at most maxItems remain, deleting each from
 * the dictionary as well.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Rebex.Net;

namespace galnovex
{
	internal class abiqk : urhgf
	{
		private static readonly Func<object, njvcl> cleanupCallback = Cleanup;

		private readonly int maxItems;

		private readonly int maxItemsTolerance;

		private readonly ziuqi<zqoqt> items;

		private Task cleanupTask;

		private readonly yymrw cleanupGate;

		private readonly CancellationTokenSource cancellation;

		private readonly int cleanupThreshold;

		public ziuqi<zqoqt> oacdj => items;

		public abiqk(epura p0, int p1, int p2)
			: base(p0)
		{
			if (p1 <= 0)
			{
				throw new ArgumentOutOfRangeException("maxItems");
			}
			if (p2 < 0)
			{
				throw new ArgumentOutOfRangeException("maxItemsTolerance");
			}
			maxItems = p1;
			maxItemsTolerance = p2;
			// Example: maxItems 100 and tolerance 10 start a cleanup at 111 queued tickets, and
			// that cleanup trims the queue back to 100.
			cleanupThreshold = maxItems + maxItemsTolerance;
			items = new ziuqi<zqoqt>();
			cleanupTask = gxrzd.kpzqg;
			cleanupGate = new yymrw();
			cancellation = new CancellationTokenSource();
		}

		public override zqoqt bjlps(onnoh p0, vnjnr p1)
		{
			return trsdo(p0, p1, hxnvj.hkojh);
		}

		public override zqoqt trsdo(onnoh p0, vnjnr p1, hxnvj p2)
		{
			zqoqt ticket = base.trsdo(p0, p1, p2);
			if (p2.cpfxw())
			{
				items.cyjhv(ticket);
			}
			if (items.fwizo > cleanupThreshold)
			{
				StartCleanup();
			}
			return ticket;
		}

		public override rhmoy<zqoqt> cxzhv(twqcv<byte> p0)
		{
			rhmoy<zqoqt> result = base.cxzhv(p0);
			if (result.HasValue)
			{
				items.oqrle(result.Value());
			}
			return result;
		}

		protected override void jzbkx(bool p0)
		{
			base.jzbkx(p0);
			// Cancel first so a running Cleanup stops at its next token check, then wait for it
			// before the queue is cleared.
			cancellation.Cancel();
			mmmph.ghioa(GetCleanupTask).Wait();
			items.dlppe();
		}

		private void StartCleanup()
		{
			// The gate lets only one cleanup be scheduled at a time; Cleanup releases it with
			// cdccz in its finally block, even on cancellation or error.
			if (cleanupGate.xwqpj())
			{
				cleanupTask = gxrzd.zvxnf(cleanupCallback, this);
			}
		}

		private Task GetCleanupTask()
		{
			return cleanupTask;
		}

		private static njvcl Cleanup(object p0)
		{
			abiqk cache = (abiqk)p0;
			try
			{
				ziuqi<zqoqt> queue = cache.items;
				ConcurrentDictionary<Guid, zqoqt> sessions = cache.iyvhz;
				CancellationToken token = cache.cancellation.Token;
				token.ThrowIfCancellationRequested();
				foreach (zqoqt ticket in sessions.Values)
				{
					if (ticket.ceqef || ticket.ifuri)
					{
						sessions.TryRemove(new Guid(ticket.dadri.hohpr.yqnzg), out zqoqt _);
						queue.oqrle(ticket);
					}
				}
				while (queue.fwizo > cache.maxItems)
				{
					token.ThrowIfCancellationRequested();
					rhmoy<zqoqt> dequeued = queue.zqrxt();
					zqoqt oldest = dequeued.Value();
					sessions.TryRemove(new Guid(oldest.dadri.hohpr.yqnzg), out zqoqt _);
				}
			}
			catch (OperationCanceledException)
			{
			}
			catch (Exception)
			{
			}
			finally
			{
				cache.cleanupGate.cdccz();
			}
			return njvcl.hxcng;
		}
	}
}
