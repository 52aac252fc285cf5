/*
 * A counting signal: the constructor takes the initial and the largest count, mtbul waits
 * (cancellably) for a count and takes it, vflon adds one, Dispose frees it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace galnovex
{
	internal sealed class ecqcx : IDisposable
	{
		private readonly SemaphoreSlim semaphore;

		public ecqcx(int initialCount, int maxCount)
		{
			this.semaphore = new SemaphoreSlim(initialCount, maxCount);
		}

		public Task mtbul(CancellationToken cancellationToken)
		{
			return this.semaphore.WaitAsync(cancellationToken);
		}

		public void vflon()
		{
			this.semaphore.Release();
		}

		public void Dispose()
		{
			this.semaphore.Dispose();
		}
	}
}
