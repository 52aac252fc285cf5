/*
 * Turns an exception thrown inside a pipeline stage into an error result: the exception is logged
 * with the item being processed and becomes an internal error for the caller to send on.
 */
using System;

namespace galnovex
{
	internal static class ndybg
	{
		public static enxxq<T> kbcei<T>(Exception exception, object item, lmfev log)
		{
			if (exception == null)
			{
				throw new ArgumentNullException("exception");
			}
			if (log != null)
			{
				string itemName = item == null ? "nothing" : item.GetType().Name;
				log.okazy(Rebex.LogLevel.Error, "TLS", string.Format("An error occurred while processing {0}: {1}", itemName, exception));
			}
			return new enxxq<T>(wahgh.ykhtn(exception));
		}
	}
}
