/*
 * Throws an exception again with the stack trace it already carries (for an exception taken
 * out of a task's AggregateException).
 */
using System;
using System.Runtime.ExceptionServices;

namespace galnovex
{
	internal static class uavzt
	{
		public static void iwctw(Exception exception)
		{
			ExceptionDispatchInfo.Capture(exception).Throw();
		}
	}
}
