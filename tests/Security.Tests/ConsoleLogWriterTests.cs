using System;
using System.IO;
using Rebex;
using Xunit;

namespace Security.Tests
{
	[Collection("Console")]
	public class ConsoleLogWriterTests
	{
		private static string Capture(Action action)
		{
			TextWriter old = Console.Out;
			var output = new StringWriter();
			Console.SetOut(output);
			try
			{
				action();
			}
			finally
			{
				Console.SetOut(old);
			}
			return output.ToString();
		}

		[Fact]
		public void PrintsOnlyMessagesAtOrAboveItsLevel()
		{
			var writer = new ConsoleLogWriter(LogLevel.Info);
			string text = Capture(() =>
			{
				writer.Write(LogLevel.Verbose, typeof(ConsoleLogWriterTests), 1, "TLS", "verbose line");
				writer.Write(LogLevel.Debug, typeof(ConsoleLogWriterTests), 1, "TLS", "debug line");
				writer.Write(LogLevel.Info, typeof(ConsoleLogWriterTests), 1, "TLS", "info line");
				writer.Write(LogLevel.Error, typeof(ConsoleLogWriterTests), 1, "TLS", "error line");
				writer.Write(LogLevel.Debug, typeof(ConsoleLogWriterTests), 1, "TLS", "debug data", new byte[] { 0x41, 0x42 }, 0, 2);
			});

			Assert.DoesNotContain("verbose line", text);
			Assert.DoesNotContain("debug", text);
			Assert.Contains("info line", text);
			Assert.Contains("error line", text);
		}

		[Fact]
		public void OffLogsNothingAndVerboseLogsDataWithItsBytes()
		{
			var off = new ConsoleLogWriter(LogLevel.Off);
			Assert.Equal("", Capture(() =>
			{
				off.Write(LogLevel.Error, typeof(ConsoleLogWriterTests), 1, "TLS", "error line");
				off.Write(LogLevel.Off, typeof(ConsoleLogWriterTests), 1, "TLS", "off line");
			}));

			var verbose = new ConsoleLogWriter(LogLevel.Verbose);
			string text = Capture(() => verbose.Write(LogLevel.Verbose, typeof(ConsoleLogWriterTests), 1, "TLS", "received", new byte[] { 0x16, 0x03, 0x01 }, 1, 2));
			Assert.Contains("received", text);
			Assert.Contains("03 01", text);
			Assert.DoesNotContain("16", text.Substring(text.IndexOf("received", StringComparison.Ordinal)));
		}
	}
}
