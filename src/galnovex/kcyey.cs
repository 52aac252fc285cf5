/*
 * Worker-thread helpers: bayxy queues a callback on the thread pool and tells whether it was
 * queued.
 */
using System.Threading;

namespace galnovex
{
	internal static class kcyey
	{
		public static bool bayxy(WaitCallback callback)
		{
			return ThreadPool.QueueUserWorkItem(callback);
		}
	}
}
