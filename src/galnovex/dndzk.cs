using System;
using System.Threading;
using System.Threading.Tasks;

namespace galnovex
{
	/// <summary>
	/// Bounds a wait on a task: by a timeout (TimeoutException when it runs out; -1 ms waits
	/// without limit), by a cancellation token, or by both. The task itself keeps running.
	/// </summary>
	internal static class dndzk
	{
		/// <summary>
		/// A timeout longer than a timer can hold (TimeSpan.MaxValue for "never") waits without
		/// limit.
		/// </summary>
		private static TimeSpan Limit(TimeSpan timeout)
		{
			return timeout.TotalMilliseconds > int.MaxValue - 1 ? Timeout.InfiniteTimeSpan : timeout;
		}

		public static Task<T> wepvd<T>(Task<T> task, TimeSpan timeout)
		{
			return task.WaitAsync(Limit(timeout));
		}

		public static Task nckzh(Task task, TimeSpan timeout)
		{
			return task.WaitAsync(Limit(timeout));
		}

		public static Task<T> meure<T>(Task<T> task, CancellationToken cancellationToken)
		{
			return task.WaitAsync(cancellationToken);
		}

		public static Task<T> elayf<T>(Task<T> task, TimeSpan timeout, CancellationToken cancellationToken)
		{
			return task.WaitAsync(Limit(timeout), cancellationToken);
		}

		public static Task ozjvu(Task task, CancellationToken cancellationToken)
		{
			return task.WaitAsync(cancellationToken);
		}

		public static Task cbqrw(Task task, TimeSpan timeout, CancellationToken cancellationToken)
		{
			return task.WaitAsync(Limit(timeout), cancellationToken);
		}
	}
}
