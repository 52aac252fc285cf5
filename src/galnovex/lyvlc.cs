/*
 * The Begin/End pattern of the sockets over their task-based calls.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace galnovex
{
	internal static class lyvlc
	{
		/// <summary>
		/// Starts the Begin half: the result wraps task with the caller's state, and callback
		/// runs once task ends.
		/// </summary>
		public static IAsyncResult qpfqf(AsyncCallback callback, object state, Task task)
		{
			TaskResult result = new TaskResult(task, state);
			if (callback != null)
			{
				task.ContinueWith(_ => callback(result), CancellationToken.None, TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
			}
			return result;
		}

		/// <summary>
		/// The End half of a call whose task has a result; the task's exception is thrown as it is.
		/// </summary>
		public static T wurlt<T>(IAsyncResult asyncResult)
		{
			return ((Task<T>)TaskOf(asyncResult)).GetAwaiter().GetResult();
		}

		/// <summary>
		/// The End half of a call without a result.
		/// </summary>
		public static void bxoej(IAsyncResult asyncResult)
		{
			TaskOf(asyncResult).GetAwaiter().GetResult();
		}

		private static Task TaskOf(IAsyncResult asyncResult)
		{
			TaskResult result = asyncResult as TaskResult;
			if (result == null)
			{
				throw new ArgumentException("The IAsyncResult object was not returned from the corresponding asynchronous method on this class.", "asyncResult");
			}
			return result.Task;
		}

		private sealed class TaskResult : IAsyncResult
		{
			public TaskResult(Task task, object state)
			{
				Task = task;
				AsyncState = state;
			}

			public Task Task { get; private set; }

			public object AsyncState { get; private set; }

			public WaitHandle AsyncWaitHandle
			{
				get { return ((IAsyncResult)Task).AsyncWaitHandle; }
			}

			public bool CompletedSynchronously
			{
				get { return ((IAsyncResult)Task).CompletedSynchronously; }
			}

			public bool IsCompleted
			{
				get { return Task.IsCompleted; }
			}
		}
	}
}
