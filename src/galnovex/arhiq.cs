/*
 * An async lock: puzxu and kvtrw wait for it (kvtrw can be cancelled) and return a handle whose
 * Dispose releases it; Dispose frees the lock itself.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace galnovex
{
	internal sealed class arhiq : IDisposable
	{
		private readonly SemaphoreSlim semaphore;

		public arhiq()
		{
			this.semaphore = new SemaphoreSlim(1, 1);
		}

		/// <summary>
		/// Waits for the lock; disposing the result releases it.
		/// </summary>
		public Task<IDisposable> puzxu()
		{
			return this.kvtrw(CancellationToken.None);
		}

		/// <summary>
		/// Waits for the lock unless the token is cancelled first; disposing the result releases it.
		/// </summary>
		public async Task<IDisposable> kvtrw(CancellationToken cancellationToken)
		{
			await this.semaphore.WaitAsync(cancellationToken).ConfigureAwait(false);
			return new Releaser(this.semaphore);
		}

		public void Dispose()
		{
			this.semaphore.Dispose();
		}

		private sealed class Releaser : IDisposable
		{
			private SemaphoreSlim semaphore;

			public Releaser(SemaphoreSlim semaphore)
			{
				this.semaphore = semaphore;
			}

			public void Dispose()
			{
				// Only the first Dispose releases; a lock already disposed has nothing to release.
				SemaphoreSlim held = Interlocked.Exchange(ref this.semaphore, null);
				if (held != null)
				{
					try
					{
						held.Release();
					}
					catch (ObjectDisposedException)
					{
					}
				}
			}
		}
	}
}
