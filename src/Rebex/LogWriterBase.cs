using System;
using System.Globalization;
using System.Text;

namespace Rebex
{
	/// <summary>
	/// Base class for log writers: formats each message into a line and hands it to WriteMessage.
	/// </summary>
	public abstract class LogWriterBase : ILogWriter, IDisposable
	{
		private LogLevel _level = LogLevel.Info;

		/// <summary>
		/// Gets or sets the lowest level of the messages that are logged.
		/// </summary>
		public LogLevel Level
		{
			get { return _level; }
			set { _level = value; }
		}

		/// <summary>
		/// Gets whether the writer has been closed.
		/// </summary>
		protected virtual bool IsClosed
		{
			get { return false; }
		}

		/// <summary>
		/// Writes a log line.
		/// </summary>
		public virtual void Write(LogLevel level, Type objectType, Int32 objectId, String area, String message)
		{
			if (level < _level || level == LogLevel.Off)
				return;

			WriteMessage(FormatLine(level, objectType, objectId, area, message) + Environment.NewLine);
		}

		/// <summary>
		/// Writes a log line followed by a hex dump of the given part of the buffer.
		/// </summary>
		public virtual void Write(LogLevel level, Type objectType, Int32 objectId, String area, String message, Byte[] buffer, Int32 offset, Int32 length)
		{
			if (level < _level || level == LogLevel.Off)
				return;

			StringBuilder sb = new StringBuilder(FormatLine(level, objectType, objectId, area, message));
			sb.Append(Environment.NewLine);
			if (buffer != null)
			{
				for (int line = 0; line < length; line += 16)
				{
					sb.AppendFormat(CultureInfo.InvariantCulture, " {0:X4} |", line);
					int count = Math.Min(16, length - line);
					for (int i = 0; i < 16; i++)
					{
						if (i < count)
							sb.AppendFormat(CultureInfo.InvariantCulture, "{0}{1:X2}", i == 8 ? "-" : " ", buffer[offset + line + i]);
						else
							sb.Append("   ");
					}
					sb.Append(" ");
					for (int i = 0; i < count; i++)
					{
						char c = (char)buffer[offset + line + i];
						sb.Append(c >= 0x20 && c < 0x7F ? c : '.');
					}
					sb.Append(Environment.NewLine);
				}
			}
			WriteMessage(sb.ToString());
		}

		/// <summary>
		/// Writes one formatted message.
		/// </summary>
		protected abstract void WriteMessage(String message);

		/// <summary>
		/// Releases the resources used by the writer.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
		}

		/// <summary>
		/// Releases the resources used by the writer.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Logs the outcome of the product check of a component for the object that ran it.
		/// </summary>
		internal static void mkwel(ILogWriter writer, galnovex.pljrc product, galnovex.fdgjq state, Type objectType, Int32 objectId)
		{
			if (writer != null)
				writer.Write(LogLevel.Info, objectType, objectId, "Info", string.Format(CultureInfo.InvariantCulture, "Product check passed ({0}).", state));
		}

		private static string FormatLine(LogLevel level, Type objectType, Int32 objectId, String area, String message)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}({3}) {4}: {5}",
				DateTime.Now, level, objectType != null ? objectType.Name : "", objectId, area, message);
		}
	}
}
