using System;

namespace Rebex
{
	/// <summary>
	/// Specifies a writer of log messages.
	/// </summary>
	public interface ILogWriter
	{
		/// <summary>
		/// Gets or sets the lowest level of the messages that are logged.
		/// </summary>
		LogLevel Level { get; set; }

		/// <summary>
		/// Writes a log line.
		/// </summary>
		void Write(LogLevel level, Type objectType, Int32 objectId, String area, String message);

		/// <summary>
		/// Writes a log line with a buffer-based message.
		/// </summary>
		void Write(LogLevel level, Type objectType, Int32 objectId, String area, String message, Byte[] buffer, Int32 offset, Int32 length);
	}
}
