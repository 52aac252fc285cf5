using System;

namespace Rebex
{
	/// <summary>
	/// Specifies the level of a log message; a writer logs the messages at or above its level.
	/// </summary>
	public enum LogLevel
	{
		/// <summary>Detailed messages with the data sent and received.</summary>
		Verbose = 10,

		/// <summary>Messages for debugging.</summary>
		Debug = 20,

		/// <summary>Informational messages.</summary>
		Info = 30,

		/// <summary>Errors.</summary>
		Error = 40,

		/// <summary>Nothing is logged.</summary>
		Off = 100000,
	}
}
