/*
 * Implements an asynchronous queue. An add stores the item in an inner thread-safe collection and
 * then calls vflon on the ecqcx signal. A take waits on the task from mtbul and then removes one
 * item. The default constructor uses a ConcurrentQueue, giving first-in-first-out order. Dispose
 * disposes the signal, after which every call except Dispose throws ObjectDisposedException.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace galnovex
{
	internal class htnwv<T0> : lohad<T0>, IDisposable
	{
		private const string AddFailedMessage = "Could not add item to the collection.";
		private const string TakeFailedMessage = "Could not take item from the collection.";
		private readonly ecqcx signal;
		private readonly IProducerConsumerCollection<T0> innerCollection;
		private bool disposed;
		private readonly Func<Task, T0> takeContinuation;
		public htnwv() : this(new ConcurrentQueue<T0>())
		{

		}

		public htnwv(IProducerConsumerCollection<T0> innerCollection)
		{
			if (innerCollection == null)
			{
				throw new ArgumentNullException("innerCollection");
			}

			this.innerCollection = innerCollection;
			signal = new ecqcx(0, int.MaxValue);
			disposed = false;
			// The delegate is created once here and reused by every take instead of being
			// allocated per call.
			takeContinuation = OnSignaled;
		}

		public void edzbt(T0 item)
		{
			ThrowIfDisposed();
			AddItem(item);
		}

		public Task bdaqe(T0 item)
		{
			ThrowIfDisposed();
			AddItem(item);
			// The add has already finished synchronously, so the shared gxrzd.kpzqg task is
			// returned instead of a new one.
			return gxrzd.kpzqg;
		}

		public Task<T0> kqphz(CancellationToken cancellationToken)
		{
			ThrowIfDisposed();
			return TakeNextAsync(cancellationToken);
		}

		public T0[] vuznh()
		{
			ThrowIfDisposed();
			return innerCollection.ToArray();
		}

		public void Dispose()
		{
			if (disposed)
			{
				return;
			}

			mmmph.cihgd(DisposeSignal);
			disposed = true;
		}

		protected void ThrowIfDisposed()
		{
			if (disposed)
			{
				throw new ObjectDisposedException("SimpleAsyncProducerConsumerCollection");
			}
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private Task<T0> TakeNextAsync(CancellationToken cancellationToken)
		{
			// NotOnFaulted and NotOnCanceled cancel the continuation if the wait fails or is
			// canceled, so the returned task ends canceled and no item is removed.
			// ExecuteSynchronously runs the removal on the thread that completes the wait.
			return signal.mtbul(cancellationToken).ContinueWith(takeContinuation, CancellationToken.None, TaskContinuationOptions.NotOnFaulted | TaskContinuationOptions.NotOnCanceled | TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private T0 TakeItem()
		{
			if (!innerCollection.TryTake(out var item))
			{
				throw new InvalidOperationException(TakeFailedMessage);
			}

			return item;
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private void AddItem(T0 item)
		{
			// The item is stored before vflon, so a waiter woken by the signal finds it in the
			// collection; a refused add throws without signalling.
			if (!innerCollection.TryAdd(item))
			{
				throw new InvalidOperationException(AddFailedMessage);
			}

			signal.vflon();
		}

		private T0 OnSignaled(Task signaled)
		{
			return TakeItem();
		}

		private void DisposeSignal()
		{
			signal.Dispose();
		}
	}
}
