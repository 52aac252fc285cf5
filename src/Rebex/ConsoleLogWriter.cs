/*
 * Writes log lines to the console, skipping messages below a chosen level and coloring each line
 * by its severity. Each public Write stores the message's level in a field while holding an
 * instance lock, then calls the base Write. WriteMessage takes its color from that field. A static
 * lock serializes console output and color changes across all instances, and the prior console
 * color is restored after each write.
 */
using System;

namespace Rebex
{
	/// <summary>
	/// Specifies a log writer that logs messages to the console.
	/// </summary>
	public class ConsoleLogWriter : LogWriterBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ConsoleLogWriter"/> class.
		/// </summary>
		public ConsoleLogWriter()
			: this(LogLevel.Info)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ConsoleLogWriter"/> class.
		/// </summary>
		public ConsoleLogWriter(LogLevel level)
		{
			this.Level = level;
			this._consoleSync = new Object();
			// Colors are on unless NOCOLOR is set to any value.
			this._useColors = Environment.GetEnvironmentVariable("NOCOLOR") == null;
		}

		public bool UseColors
		{
			get { return this._useColors; }
			set { this._useColors = value; }
		}

		public override void Write(LogLevel level, Type objectType, Int32 objectId, String area, String message)
		{
			// Messages below Level are dropped, and Off is never written: with Level set to Off,
			// an Off message passes the first test but fails the second.
			if (level < this.Level || level == LogLevel.Off)
				return;

			lock (this._consoleSync)
			{
				// WriteMessage has no level parameter, so the level travels through this field,
				// and the lock keeps another thread from changing it mid-line.
				this._level = level;
				try
				{
					base.Write(level, objectType, objectId, area, message);
				}
				finally
				{
					// Resetting to Info in finally means a WriteMessage call made outside these
					// methods uses Info's color, White.
					this._level = LogLevel.Info;
				}
			}
		}

		/// <summary>
		/// Writes a log line with a buffer-based message.
		/// </summary>
		/// <param name="level">Log level of the message.</param>
		/// <param name="objectType">Type of the object.</param>
		/// <param name="objectId">ID of the object.</param>
		/// <param name="area">The area of operation (e.g. Send).</param>
		/// <param name="message">The message.</param>
		/// <param name="buffer">The buffer.</param>
		/// <param name="offset">The offset.</param>
		/// <param name="length">The length.</param>
		public override void Write(LogLevel level, Type objectType, Int32 objectId, String area, String message, Byte[] buffer, Int32 offset, Int32 length)
		{
			if (level < this.Level || level == LogLevel.Off)
				return;

			lock (this._consoleSync)
			{
				this._level = level;
				try
				{
					base.Write(level, objectType, objectId, area, message, buffer, offset, length);
				}
				finally
				{
					this._level = LogLevel.Info;
				}
			}
		}

		protected override void WriteMessage(String message)
		{
			// This lock is static, so separate writer instances still cannot interleave output or
			// color changes.
			lock (_messageSync)
			{
				if (_UnsafeData.IsCompactFramework)
				{
					Console.Write(message);
				}
				else
				{
					Boolean useColors = this.UseColors;
					// Saved so the console color is restored even if writing throws.
					ConsoleColor oldColor = Console.ForegroundColor;
					try
					{
						if (useColors)
						{
							// Error is Red, Info is White, Verbose is DarkGreen, and Debug or any
							// other level is Gray.
							switch (this._level)
							{
							case LogLevel.Error:
								Console.ForegroundColor = ConsoleColor.Red;
								break;
							default:
								Console.ForegroundColor = ConsoleColor.Gray;
								break;
							case LogLevel.Info:
								Console.ForegroundColor = ConsoleColor.White;
								break;
							case LogLevel.Debug:
								Console.ForegroundColor = ConsoleColor.Gray;
								break;
							case LogLevel.Verbose:
								Console.ForegroundColor = ConsoleColor.DarkGreen;
								break;
							}
						}
						Console.Write(message);
					}
					finally
					{
						// Restores the color only when this call changed it.
						if (useColors)
						{
							Console.ForegroundColor = oldColor;
						}
					}
				}
			}
		}

		private Object _consoleSync;
		private LogLevel _level;
		private Boolean _useColors;

		private static readonly Object _messageSync = new Object();
	}
}
