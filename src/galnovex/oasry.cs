/*
 * Writes formatted messages to a log target: the message is formatted and passed to okazy only
 * when a target is given and its level lets messages of the given level through.
 */
using System.Globalization;

namespace galnovex
{
	internal static class oasry
	{
		/// <summary>
		/// True when a target is given and its level lets messages of the given level through, so
		/// callers can skip building a message nobody would see.
		/// </summary>
		public static bool bzpua(this lmfev log, Rebex.LogLevel level)
		{
			return log != null && log.Level <= level;
		}

		public static void jvivi(this lmfev log, Rebex.LogLevel level, string id, string format, object arg0)
		{
			if (log != null && log.Level <= level)
				log.okazy(level, id, string.Format(CultureInfo.InvariantCulture, format, arg0));
		}

		public static void cnqnk(this lmfev log, Rebex.LogLevel level, string id, string format, object arg0, object arg1)
		{
			if (log != null && log.Level <= level)
				log.okazy(level, id, string.Format(CultureInfo.InvariantCulture, format, arg0, arg1));
		}
	}
}
