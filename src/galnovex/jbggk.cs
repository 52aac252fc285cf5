/*
 * Runs asynchronous actions one at a time, in call order, by chaining each caller's completion
 * source onto the previous one through lastTurn. Each turn is released in a finally block, so a
 * failing action does not block later ones. After Dispose cancels, later callers throw
 * OperationCanceledException.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace galnovex
{
	internal class jbggk : IDisposable
	{
		private async Task<TaskCompletionSource<object>> WaitForTurnAsync()
		{
			var token = cancellation.Token;
			token.ThrowIfCancellationRequested();
			var turn = new TaskCompletionSource<object>();
			// The atomic swap makes concurrent callers form a single chain: each caller waits on
			// exactly the task it replaced.
			var previous = Interlocked.Exchange(ref lastTurn, turn.Task);
			try
			{
				// Failures or cancellation of earlier turns are swallowed, since only their
				// ordering matters here.
				await previous.ConfigureAwait(false);
			}
			catch
			{
			}

			CancelIfRequested(turn);
			return turn;
		}

		private void CancelIfRequested(TaskCompletionSource<object> turn)
		{
			if (cancellation.IsCancellationRequested)
			{
				turn.SetCanceled();
				cancellation.Token.ThrowIfCancellationRequested();
			}
		}

		public async Task ohgbs(Func<Task> action, Action<Task> onCompleted = null)
		{
			TaskCompletionSource<object> turn;
			Task running;
			turn = await WaitForTurnAsync().ConfigureAwait(false);
			try
			{
				running = action();
				await running.ConfigureAwait(false);
				// Called only after the action succeeds; an action that throws skips it.
				onCompleted?.Invoke(running);
			}
			finally
			{
				turn.SetResult(null);
			}
		}

		public async Task<T> vgpib<T>(Func<Task<T>> action, Action<Task<T>> onCompleted = null)
		{
			TaskCompletionSource<object> turn;
			Task<T> running;
			turn = await WaitForTurnAsync().ConfigureAwait(false);
			try
			{
				running = action();
				await running.ConfigureAwait(false);
				onCompleted?.Invoke(running);
				return running.Result;
			}
			finally
			{
				turn.SetResult(null);
			}
		}

		private Task lastTurn = gxrzd.kpzqg;
		private readonly CancellationTokenSource cancellation = new CancellationTokenSource();

		public void Dispose()
		{
			cancellation.Cancel();
		}
	}
}
