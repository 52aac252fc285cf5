using System;
using System.Collections.Generic;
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
	public class TlsResumptionTests
	{
		/// <summary>
		/// Keeps the server's log lines so a test can tell a resumed handshake from a full one.
		/// </summary>
		private sealed class CapturingLogWriter : ILogWriter
		{
			private readonly List<string> lines = new List<string>();

			public LogLevel Level { get; set; } = LogLevel.Debug;

			public string[] Lines
			{
				get { lock (lines) return lines.ToArray(); }
			}

			public void Write(LogLevel level, Type objectType, int objectId, string area, string message)
			{
				lock (lines)
					lines.Add(message);
			}

			public void Write(LogLevel level, Type objectType, int objectId, string area, string message, byte[] buffer, int offset, int length)
			{
				Write(level, objectType, objectId, area, message);
			}
		}

		/// <summary>
		/// The client caches sessions per target host for the whole process, so each test uses a
		/// host name of its own and its first connection is a full handshake.
		/// </summary>
		private static SslStream Connect(TcpListener listener, SslProtocols protocols, string targetHost)
		{
			TcpClient client = new TcpClient();
			client.Connect((IPEndPoint)listener.LocalEndpoint);
			SslStream stream = new SslStream(client.GetStream(), false);
			stream.AuthenticateAsClient(new SslClientAuthenticationOptions
			{
				TargetHost = targetHost,
				EnabledSslProtocols = protocols,
				RemoteCertificateValidationCallback = (sender, certificate, chain, errors) => true,
			});
			return stream;
		}

		private static string[] RunOnce(TcpListener listener, CertificateChain chain, TlsVersion version, SslProtocols protocols, string targetHost, TlsNamedGroup group = null, TlsOptions options = TlsOptions.None)
		{
			CapturingLogWriter log = new CapturingLogWriter();
			Task server = TlsServerTests.RunEchoServer(listener, s =>
			{
				s.LogWriter = log;
				s.Parameters.Certificate = chain;
				s.Parameters.Version = version;
				s.Parameters.Options |= options;
				if (group != null)
					s.Parameters.SetNamedGroups(group);
			});
			using (SslStream client = Connect(listener, protocols, targetHost))
			{
				// Reading the echo also makes the client take the tickets sent after the handshake.
				Assert.Equal("resume me", TlsServerTests.Echo(client, "resume me"));
				client.ShutdownAsync().Wait();
			}
			Assert.True(server.Wait(TimeSpan.FromSeconds(20)));
			return log.Lines;
		}

		/// <summary>
		/// The client keeps the server's ticket from the first connection and offers it on the
		/// second; the server finds it in its ticket store, verifies the binder and resumes. With
		/// only secp384r1 allowed the client's first greeting (x25519 share) gets a retry request,
		/// so the binder of the second greeting covers the retry transcript.
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void Tls13SecondConnectionResumesWithTicket(bool helloRetry)
		{
			using (ECDsa key = ECDsa.Create(ECCurve.NamedCurves.nistP256))
			{
				CertificateChain chain = TlsServerTests.LoadChain(key);
				TlsServerTests.OnLoopback(listener =>
				{
					TlsNamedGroup group = helloRetry ? TlsNamedGroup.Secp384r1 : null;
					string host = "resume-" + Guid.NewGuid().ToString("N") + ".test";
					string[] first = RunOnce(listener, chain, TlsVersion.TLS13, SslProtocols.Tls13, host, group);
					string[] second = RunOnce(listener, chain, TlsVersion.TLS13, SslProtocols.Tls13, host, group);
					Assert.DoesNotContain(first, line => line.Contains("Resuming session"));
					Assert.Contains(second, line => line.Contains("Resuming session"));
					// A resumed handshake authenticates by the ticket: no CertificateVerify.
					Assert.DoesNotContain(second, line => line.Contains("CertificateVerify"));
					if (helloRetry)
						Assert.Contains(second, line => line.Contains("Hello Retry Request"));
				});
			}
		}

		/// <summary>
		/// SslStream never offers psk_ke, so openssl s_client is the client: it keeps the ticket
		/// of the first connection in a file and offers it again with psk_ke allowed. The server
		/// allows psk_ke only, so it resumes without a key share.
		/// </summary>
		[Fact]
		public void Tls13ResumesInPskKeModeWithOpenSslClient()
		{
			using (ECDsa key = ECDsa.Create(ECCurve.NamedCurves.nistP256))
			{
				CertificateChain chain = TlsServerTests.LoadChain(key);
				TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
				listener.Start();
				string session = Path.GetTempFileName();
				try
				{
					string first = RunOpenSsl(listener, chain, "-sess_out \"" + session + "\"", out string[] firstLog);
					string second = RunOpenSsl(listener, chain, "-sess_in \"" + session + "\" -allow_no_dhe_kex", out string[] secondLog);
					Assert.Contains("New, TLSv1.3", first);
					Assert.Contains("Reused, TLSv1.3", second);
					// No key share was exchanged on the resumed connection.
					Assert.Contains("Server Temp Key", first);
					Assert.DoesNotContain("Server Temp Key", second);
					Assert.DoesNotContain(firstLog, line => line.Contains("Resuming session"));
					Assert.Contains(secondLog, line => line.Contains("Resuming session using PSK ticket in psk_ke mode"));
				}
				finally
				{
					listener.Stop();
					File.Delete(session);
				}
			}
		}

		private static string RunOpenSsl(TcpListener listener, CertificateChain chain, string sessionArguments, out string[] serverLog)
		{
			CapturingLogWriter log = new CapturingLogWriter();
			Task server = TlsServerTests.RunEchoServer(listener, s =>
			{
				s.LogWriter = log;
				s.Parameters.Certificate = chain;
				s.Parameters.Version = TlsVersion.TLS13;
				s.Parameters.SetPskKeyExchangeModes(TlsPskKeyExchangeMode.Psk_ke);
			});
			// The echo comes back after the tickets, so the client has stored one when it is read.
			string output = Tls12ServerTests.RunOpenSsl(listener, "-tls1_3 -servername psk-ke.test " + sessionArguments, "resume me");
			Assert.True(server.Wait(TimeSpan.FromSeconds(20)), output);
			serverLog = log.Lines;
			return output;
		}

		/// <summary>
		/// With DoNotCacheSessions the server keeps neither TLS 1.3 tickets nor TLS 1.2 sessions,
		/// so what the client offers on the second connection is not found and a full handshake
		/// follows.
		/// </summary>
		[Theory]
		[InlineData(TlsVersion.TLS13, SslProtocols.Tls13)]
		[InlineData(TlsVersion.TLS12, SslProtocols.Tls12)]
		public void SecondConnectionDoesNotResumeWhenTheServerCachesNoSessions(TlsVersion version, SslProtocols protocols)
		{
			using (ECDsa key = ECDsa.Create(ECCurve.NamedCurves.nistP256))
			{
				CertificateChain chain = TlsServerTests.LoadChain(key);
				TlsServerTests.OnLoopback(listener =>
				{
					string host = "resume-" + Guid.NewGuid().ToString("N") + ".test";
					RunOnce(listener, chain, version, protocols, host, null, TlsOptions.DoNotCacheSessions);
					string[] second = RunOnce(listener, chain, version, protocols, host, null, TlsOptions.DoNotCacheSessions);
					Assert.DoesNotContain(second, line => line.Contains("Resuming session"));
					Assert.Contains(second, line => line.Contains("CertificateVerify") || line.Contains("Certificate was sent"));
				});
			}
		}

		/// <summary>
		/// TLS 1.2: the server keeps the session in its session cache and the client offers its
		/// session id again on the second connection, which the server resumes with the
		/// abbreviated handshake.
		/// </summary>
		[Fact]
		public void Tls12SecondConnectionResumesBySessionId()
		{
			using (AsymmetricAlgorithm key = ECDsa.Create(ECCurve.NamedCurves.nistP256))
			{
				CertificateChain chain = TlsServerTests.LoadChain(key);
				TlsServerTests.OnLoopback(listener =>
				{
					string host = "resume-" + Guid.NewGuid().ToString("N") + ".test";
					string[] first = RunOnce(listener, chain, TlsVersion.TLS12, SslProtocols.Tls12, host);
					string[] second = RunOnce(listener, chain, TlsVersion.TLS12, SslProtocols.Tls12, host);
					Assert.DoesNotContain(first, line => line.Contains("Resuming session"));
					Assert.Contains(second, line => line.Contains("Resuming session"));
					// The abbreviated handshake sends no Certificate and no ServerKeyExchange.
					Assert.Contains(first, line => line.Contains("Certificate was sent"));
					Assert.DoesNotContain(second, line => line.Contains("Certificate was sent") || line.Contains("ServerKeyExchange"));
				});
			}
		}
	}
}
