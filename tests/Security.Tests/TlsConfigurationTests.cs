using System;
using System.Diagnostics;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Rebex.Net;
using Rebex.Security.Certificates;
using Xunit;
using TlsCipherSuite = System.Net.Security.TlsCipherSuite;

namespace Security.Tests
{
	public class TlsConfigurationTests
	{
		/// <summary>
		/// Accepts one connection and negotiates behind the product check; gives the exception the
		/// negotiation threw, or null.
		/// </summary>
		private static Task<Exception> RunRefusingServer(TcpListener listener, Action<TlsServerSocket> configure)
		{
			return Task.Run(() =>
			{
				Socket accepted = listener.AcceptSocket();
				TlsServerSocket server = new TlsServerSocket(accepted);
				try
				{
					configure(server);
					TlsServerTests.NegotiateBehindProductCheck(server);
					return (Exception)null;
				}
				catch (Exception ex)
				{
					return ex;
				}
				finally
				{
					server.Close();
				}
			});
		}

		private static string Describe(Exception ex)
		{
			string text = "";
			for (Exception e = ex; e != null; e = e.InnerException)
				text += e.GetType().Name + ": " + e.Message + "\n";
			return text;
		}

		[Fact]
		public void ClientWithNoCipherSuiteInCommonIsRefusedWithHandshakeFailure()
		{
			using (RSA key = RSA.Create(2048))
			{
				CertificateChain chain = TlsServerTests.LoadChain(key);
				TlsServerTests.OnLoopback(listener =>
				{
					Task<Exception> server = RunRefusingServer(listener, s =>
					{
						s.Parameters.Certificate = chain;
						s.Parameters.Version = TlsVersion.TLS13;
						s.Parameters.SetSymmetricCipherSuites(TlsSymmetricCipherSuite.TLS_AES_256_GCM_SHA384);
					});
					AuthenticationException refused = Assert.Throws<AuthenticationException>(() =>
						TlsServerTests.Connect(listener, SslProtocols.Tls13, new[] { TlsCipherSuite.TLS_AES_128_GCM_SHA256 }).Dispose());
					Assert.Contains("handshake failure", Describe(refused));

					Assert.True(server.Wait(TimeSpan.FromSeconds(20)));
					TlsException failure = Assert.IsAssignableFrom<TlsException>(server.Result);
					Assert.Contains("handshake_failure", failure.Message);
				});
			}
		}

		[Fact]
		public void ClientWithNoNamedGroupInCommonIsRefusedWithHandshakeFailure()
		{
			using (ECDsa key = ECDsa.Create(ECCurve.NamedCurves.nistP256))
			{
				CertificateChain chain = TlsServerTests.LoadChain(key);
				TlsServerTests.OnLoopback(listener =>
				{
					Task<Exception> server = RunRefusingServer(listener, s =>
					{
						s.Parameters.Certificate = chain;
						s.Parameters.Version = TlsVersion.TLS13;
						s.Parameters.SetNamedGroups(TlsNamedGroup.X25519);
					});
					int port = ((IPEndPoint)listener.LocalEndpoint).Port;
					ProcessStartInfo start = new ProcessStartInfo("openssl", "s_client -connect 127.0.0.1:" + port + " -tls1_3 -groups P-384:P-256")
					{
						RedirectStandardInput = true,
						RedirectStandardOutput = true,
						RedirectStandardError = true,
						UseShellExecute = false,
					};
					string output;
					using (Process client = Process.Start(start))
					{
						client.StandardInput.Close();
						Task<string> stdout = client.StandardOutput.ReadToEndAsync();
						string stderr = client.StandardError.ReadToEnd();
						Assert.True(client.WaitForExit(20000));
						output = stdout.Result + stderr;
					}
					Assert.Contains("alert handshake failure", output);

					Assert.True(server.Wait(TimeSpan.FromSeconds(20)));
					TlsException failure = Assert.IsAssignableFrom<TlsException>(server.Result);
					Assert.Contains("handshake_failure", failure.Message);
				});
			}
		}
	}
}
