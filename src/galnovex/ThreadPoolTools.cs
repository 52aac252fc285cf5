using System.Threading;

namespace galnovex {
	internal class ThreadPoolTools {
		/// <summary>
		/// Any exception from the callback is swallowed so it cannot end the process; callers get
		/// no sign of failure.
		/// </summary>
		public static bool QueueUserWorkItem(WaitCallback waitCallback, object state) {
			// Wrapper that catches and ignores exceptions
			return ThreadPool.QueueUserWorkItem((unused) => {
				try {
					waitCallback(state);
				}
				catch {
					// ignore all exceptions
				}
			});
		}
		public static bool QueueUserWorkItem(WaitCallback waitCallback) {
			return QueueUserWorkItem(waitCallback, null);
		}
	}
}
