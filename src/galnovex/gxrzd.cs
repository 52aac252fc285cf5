/*
 * Ready-made and combined tasks: completed tasks to hand back when there is nothing to wait for
 * (kpzqg, fqzoe, odzqs, soidp), waiting on several tasks (tyqmy, omxwk, zjdjp), running a callback
 * on the thread pool (zvxnf) and wrapping a Begin/End pair as a task (rlszy).
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace galnovex
{
	internal static class gxrzd
	{
		private static readonly Task<int> zeroResult = Task.FromResult(0);

		private static readonly Task<njvcl> unitResult = Task.FromResult(njvcl.hxcng);

		/// <summary>
		/// A task that has already completed.
		/// </summary>
		public static Task kpzqg
		{
			get { return Task.CompletedTask; }
		}

		/// <summary>
		/// A task that has already completed with 0, as a read of nothing does.
		/// </summary>
		public static Task<int> fqzoe
		{
			get { return zeroResult; }
		}

		/// <summary>
		/// A task that has already completed with the njvcl value.
		/// </summary>
		public static Task<njvcl> odzqs
		{
			get { return unitResult; }
		}

		/// <summary>
		/// A task that has already completed with result.
		/// </summary>
		public static Task<T> soidp<T>(T result)
		{
			return Task.FromResult(result);
		}

		/// <summary>
		/// Completes when every one of tasks has completed.
		/// </summary>
		public static Task tyqmy(params Task[] tasks)
		{
			return Task.WhenAll(tasks);
		}

		/// <summary>
		/// Completes when every one of tasks has completed.
		/// </summary>
		public static Task omxwk(IEnumerable<Task> tasks)
		{
			return Task.WhenAll(tasks);
		}

		/// <summary>
		/// Completes as soon as either task has completed; the other one is not waited for and a
		/// failure of either is not raised here.
		/// </summary>
		public static Task zjdjp(Task first, Task second)
		{
			return Task.WhenAny(first, second);
		}

		/// <summary>
		/// Runs callback with state on the thread pool.
		/// </summary>
		public static Task zvxnf<T>(Func<object, T> callback, object state)
		{
			if (callback == null)
			{
				throw new ArgumentNullException("callback");
			}
			return Task.Factory.StartNew(callback, state, System.Threading.CancellationToken.None, TaskCreationOptions.DenyChildAttach, TaskScheduler.Default);
		}

		/// <summary>
		/// Starts an asynchronous operation with begin and completes with what end returns for it
		/// (or with the exception end throws).
		/// </summary>
		public static Task<T> rlszy<T>(Func<AsyncCallback, IAsyncResult> begin, Func<IAsyncResult, T> end)
		{
			if (begin == null)
			{
				throw new ArgumentNullException("begin");
			}
			if (end == null)
			{
				throw new ArgumentNullException("end");
			}
			TaskCompletionSource<T> source = new TaskCompletionSource<T>();
			begin(asyncResult =>
			{
				try
				{
					source.TrySetResult(end(asyncResult));
				}
				catch (Exception ex)
				{
					source.TrySetException(ex);
				}
			});
			return source.Task;
		}
	}
}
