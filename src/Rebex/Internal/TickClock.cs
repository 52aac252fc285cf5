using System;

namespace Rebex.Internal
{
	/// <summary>
	/// A monotonic clock in milliseconds, unaffected by changes of the system date.
	/// </summary>
	internal static class TickClock
	{
		/// <summary>
		/// Gets the milliseconds elapsed since the system started.
		/// </summary>
		public static long Now
		{
			get { return Environment.TickCount64; }
		}
	}
}
