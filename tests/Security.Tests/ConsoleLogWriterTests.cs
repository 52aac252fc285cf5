/*
 * Checks that ConsoleLogWriter writes to Console.Out only messages at or above its level, and that
 * Off writes nothing. Data messages must print only the given slice of bytes in hex. The last test
 * runs a real TLS 1.3 handshake against a server that logs to the console, and inspects the
 * captured text at Info and Debug levels.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Rebex;
using Rebex.Net;
using Rebex.Security.Certificates;
using Xunit;

namespace Security.Tests
{
	/// <summary>
	/// Console.Out is shared by the whole process, so xUnit runs the tests of the Console
	/// collection one at a time.
	/// </summary>
	[Collection("Console")]
	public class ConsoleLogWriterTests
	{
		private static string Capture(Action action)
		{
			TextWriter old = Console.Out;
			var output = new StringWriter();
			// Everything written during action lands in output; finally restores the old writer
			// even if action throws.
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
				// A Debug data message is dropped at Info too, so "debug" appears nowhere in the
				// output.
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
				// An Off writer drops messages at every level, Error and Off included.
				off.Write(LogLevel.Off, typeof(ConsoleLogWriterTests), 1, "TLS", "off line");
			}));

			var verbose = new ConsoleLogWriter(LogLevel.Verbose);
			// Offset 1 and count 2 select bytes 0x03 and 0x01, printed as "03 01"; 0x16 lies
			// outside the slice and must not appear after the message text.
			string text = Capture(() => verbose.Write(LogLevel.Verbose, typeof(ConsoleLogWriterTests), 1, "TLS", "received", new byte[] { 0x16, 0x03, 0x01 }, 1, 2));
			Assert.Contains("received", text);
			Assert.Contains("03 01", text);
			Assert.DoesNotContain("16", text.Substring(text.IndexOf("received", StringComparison.Ordinal)));
		}
			/// <summary>
		/// Runs one TLS 1.3 handshake and echo with the server logging to a console writer at
		/// <paramref name="level"/>, and gives what the console got.
		/// </summary>
		private static string LogOfHandshake(LogLevel level)
		{
			using (RSA key = RSA.Create(2048))
			{
				CertificateChain chain = TlsServerTests.LoadChain(key);
				// Port 0 lets the system pick a free port; the listener is stopped in finally.
				TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
				listener.Start();
				try
				{
					return Capture(() =>
					{
						// The server starts and is awaited inside Capture, so all its log lines
						// reach the captured writer before Console.Out is restored.
						Task server = TlsServerTests.RunEchoServer(listener, s =>
						{
							s.Parameters.Certificate = chain;
							s.Parameters.Version = TlsVersion.TLS13;
							s.LogWriter = new ConsoleLogWriter(level) { UseColors = false };
						});
						using (SslStream client = TlsServerTests.Connect(listener, SslProtocols.Tls13))
						{
							Assert.Equal("logged", TlsServerTests.Echo(client, "logged"));
							client.ShutdownAsync().Wait();
						}
						Assert.True(server.Wait(TimeSpan.FromSeconds(20)));
					});
				}
				finally
				{
					listener.Stop();
				}
			}
		}

		[Fact]
		public void TlsHandshakeLogHoldsOnlyLinesAtOrAboveTheWritersLevel()
		{
			string info = LogOfHandshake(LogLevel.Info);
			Assert.Contains(" Info TlsServerSocket(", info);
			Assert.Contains("Negotiating TLS 1.3", info);
			Assert.Contains("Connection secured using cipher: TLS 1.3, ", info);
			// The cipher line must name the cipher, not the type name of the cipher object.
			Assert.DoesNotContain("Rebex.Net.TlsCipher", info);
			// Level names are matched with a space on each side, as in " Info " of the line
			// header, so other words do not match.
			Assert.DoesNotContain(" Debug ", info);
			Assert.DoesNotContain(" Verbose ", info);

			string debug = LogOfHandshake(LogLevel.Debug);
			Assert.Contains("Negotiating TLS 1.3", debug);
			Assert.Contains(" Debug ", debug);
			Assert.DoesNotContain(" Verbose ", debug);
		}
	}
}
