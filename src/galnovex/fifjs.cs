/*
 * A completion source for one result of an operation of the TLS channel: the waiting side awaits
 * qqeqn, the side doing the work ends it with a result (bwsdw, pibel), an error (wbgyt) or a
 * cancellation (sesds). Continuations run asynchronously, so ending the task never runs the
 * waiter's code on the thread that ends it.
 */
using System;
using System.Threading.Tasks;

namespace galnovex
{
	internal class fifjs<T>
	{
		private readonly TaskCompletionSource<T> source = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);

		/// <summary>
		/// The task that ends with the result.
		/// </summary>
		public Task<T> qqeqn
		{
			get { return source.Task; }
		}

		/// <summary>
		/// Ends the task with result; false when it had already ended.
		/// </summary>
		public bool bwsdw(T result)
		{
			return source.TrySetResult(result);
		}

		/// <summary>
		/// Ends the task with result; throws when it had already ended.
		/// </summary>
		public void pibel(T result)
		{
			source.SetResult(result);
		}

		/// <summary>
		/// Ends the task with error; false when it had already ended.
		/// </summary>
		public bool wbgyt(Exception error)
		{
			return source.TrySetException(error);
		}

		/// <summary>
		/// Cancels the task; false when it had already ended.
		/// </summary>
		public bool sesds()
		{
			return source.TrySetCanceled();
		}
	}
}
