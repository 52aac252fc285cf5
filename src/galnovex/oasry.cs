/*
 * Writes formatted messages to a log target: the message is formatted and passed to okazy only
 * when a target is given and its level lets messages of the given level through; vpsme takes any
 * number of arguments, zchrw builds the message only then, gecus also passes a span of bytes and
 * pewus an exception after the message.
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

		public static void vpsme(this lmfev log, Rebex.LogLevel level, string id, string format, params object[] args)
		{
			if (log != null && log.Level <= level)
				log.okazy(level, id, string.Format(CultureInfo.InvariantCulture, format, args));
		}

		/// <summary>
		/// Builds the message only when it will be written, for texts that cost work to make.
		/// </summary>
		public static void zchrw(this lmfev log, Rebex.LogLevel level, string id, System.Func<string> message)
		{
			if (log != null && log.Level <= level)
				log.okazy(level, id, message());
		}

		/// <summary>
		/// Writes the message with the bytes of data; a default view, which has no array, is
		/// written as no bytes.
		/// </summary>
		public static void gecus(this lmfev log, Rebex.LogLevel level, string id, string message, twqcv<byte> data)
		{
			if (log != null && log.Level <= level)
				log.pmgzg(level, id, message, data.aiiww ? data.yqnzg : new byte[0], data.yuhze, data.Length);
		}

		/// <summary>
		/// Writes the message followed by the exception on the next line.
		/// </summary>
		public static void pewus(this lmfev log, Rebex.LogLevel level, string id, string message, System.Exception error)
		{
			if (log != null && log.Level <= level)
				log.okazy(level, id, string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", message, System.Environment.NewLine, error));
		}
	}
}
