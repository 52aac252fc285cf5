/*
 * Drives the library's TLS 1.2 server against real TLS clients over loopback: SslStream for most
 * cases and an openssl s_client process for TLS 1.1. Each test makes a key, loads a chain with
 * LoadChain, configures the server socket in the callback given to RunEchoServer, then connects.
 * Success or refusal is read from the server task. ServerFailure unwraps the TlsException from a
 * faulted task so a test can check its alert code. Some tests pass a second callback that reads
 * state from the negotiated socket, such as the client certificate or the tls-unique binding.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Rebex.Net;
using Rebex.Security.Authentication;
using Rebex.Security.Certificates;
using Xunit;
using TlsCipherSuite = System.Net.Security.TlsCipherSuite;
using static Security.Tests.TlsServerTests;

namespace Security.Tests
{
	/// <summary>
	/// The TLS 1.2 server (TlsServerSocket over the legacy core) against SslStream on 127.0.0.1.
	/// </summary>
	public class Tls12ServerTests
	{
		[Theory]
		[InlineData("RSA", TlsVersion.TLS12, TlsCipherSuite.TLS_ECDHE_RSA_WITH_AES_128_GCM_SHA256)]
		[InlineData("ECDSA", TlsVersion.TLS10 | TlsVersion.TLS11 | TlsVersion.TLS12, TlsCipherSuite.TLS_ECDHE_ECDSA_WITH_AES_256_GCM_SHA384)]
		public void Tls12HandshakeCarriesDataBothWaysAndShutsDown(string keyKind, TlsVersion versions, TlsCipherSuite expected)
		{
			// The key type matches the ECDHE_RSA or ECDHE_ECDSA suite that the client offers in
			// each row.
			using (AsymmetricAlgorithm key = keyKind == "RSA" ? RSA.Create(2048) : ECDsa.Create(ECCurve.NamedCurves.nistP256))
			{
				CertificateChain chain = LoadChain(key);
				OnLoopback(listener =>
				{
					Task server = RunEchoServer(listener, s =>
					{
						s.Parameters.Certificate = chain;
						// The ECDSA row allows TLS 1.0 through 1.2, so it also checks that the
						// server settles on 1.2 when the client offers only 1.2.
						s.Parameters.Version = versions;
					});
					// The client offers only the expected suite, so NegotiatedCipherSuite confirms
					// that the server accepted that suite.
					using (SslStream client = Connect(listener, SslProtocols.Tls12, new[] { expected }))
					{
						Assert.Equal(SslProtocols.Tls12, client.SslProtocol);
						Assert.Equal(expected, client.NegotiatedCipherSuite);
						Assert.Equal("hello over TLS 1.2", Echo(client, "hello over TLS 1.2"));
						// After the client shuts down, the server task must complete within 20
						// seconds, showing that it handled the closure without faulting.
						client.ShutdownAsync().Wait();
					}
					Assert.True(server.Wait(TimeSpan.FromSeconds(20)));
				});
			}
		}

		/// <summary>
		/// A server with an RSA certificate, at its default suites with the ChaCha20-Poly1305 ones
		/// added, runs the DHE_RSA, RSA key exchange and ChaCha20-Poly1305 suites of TLS 1.2 for a
		/// client that offers only that suite.
		/// </summary>
		[Theory]
		[InlineData(TlsCipherSuite.TLS_DHE_RSA_WITH_AES_128_GCM_SHA256)]
		[InlineData(TlsCipherSuite.TLS_RSA_WITH_AES_256_CBC_SHA256)]
		[InlineData(TlsCipherSuite.TLS_ECDHE_RSA_WITH_CHACHA20_POLY1305_SHA256)]
		public void ServerRunsDheRsaKeyExchangeAndChaCha20Suites(TlsCipherSuite expected)
		{
			using (RSA key = RSA.Create(2048))
			{
				CertificateChain chain = LoadChain(key);
				OnLoopback(listener =>
				{
					Task server = RunEchoServer(listener, s =>
					{
						s.Parameters.Certificate = chain;
						// The OR keeps the server's default suites and adds both ChaCha20-Poly1305
						// variants.
						s.Parameters.AllowedSuites |= Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_CHACHA20_POLY1305_SHA256 | Rebex.Net.TlsCipherSuite.DHE_RSA_WITH_CHACHA20_POLY1305_SHA256;
					});
					using (SslStream client = Connect(listener, SslProtocols.Tls12, new[] { expected }))
					{
						Assert.Equal(expected, client.NegotiatedCipherSuite);
						Assert.Equal("key exchange", Echo(client, "key exchange"));
						client.ShutdownAsync().Wait();
					}
					Assert.True(server.Wait(TimeSpan.FromSeconds(20)));
				});
			}
		}

		/// <summary>
		/// A TLS 1.1 client (openssl, since SslStream on Linux offers no TLS 1.1) gets the RSA
		/// certificate's MD5SHA1 signature on the key exchange and its data echoed.
		/// </summary>
		[Fact]
		public void Tls11ClientWithRsaCertificateIsServed()
		{
			using (RSA key = RSA.Create(2048))
			{
				CertificateChain chain = LoadChain(key);
				OnLoopback(listener =>
				{
					Task server = RunEchoServer(listener, s => s.Parameters.Certificate = chain);
					// SECLEVEL=0 lowers openssl's security level so that it will run TLS 1.1 and
					// its older ciphers.
					string output = RunOpenSsl(listener, "-tls1_1 -cipher DEFAULT:@SECLEVEL=0", "over TLS 1.1");
					Assert.Contains("Protocol  : TLSv1.1", output);
					// The openssl output is used as the assertion message, so a timeout shows what
					// the client printed.
					Assert.True(server.Wait(TimeSpan.FromSeconds(20)), output);
				});
			}
		}

		/// <summary>
		/// Runs openssl s_client with the given arguments, sends a line and waits for its echo;
		/// returns what the client printed.
		/// </summary>
		internal static string RunOpenSsl(TcpListener listener, string arguments, string line)
		{
			// Connects to the port the listener was given; all three streams are redirected so the
			// test can feed the line and read the echo.
			ProcessStartInfo start = new ProcessStartInfo("openssl", "s_client -connect 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + " " + arguments)
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				UseShellExecute = false,
			};
			using (Process client = Process.Start(start))
			{
				// Standard error is drained asynchronously from the start, so a full error pipe
				// cannot stall the process while standard output is read line by line.
				Task<string> errors = client.StandardError.ReadToEndAsync();
				client.StandardInput.WriteLine(line);
				client.StandardInput.Flush();
				StringBuilder output = new StringBuilder();
				string read;
				// s_client prints its handshake details before any received data; reading stops at
				// the first line equal to the sent line, which is taken as the echo.
				while ((read = client.StandardOutput.ReadLine()) != null)
				{
					output.AppendLine(read);
					if (read == line)
						break;
				}
				// Closing standard input gives s_client end of input; the rest of its output is
				// then read to end of stream before the 20-second exit wait.
				client.StandardInput.Close();
				output.Append(client.StandardOutput.ReadToEnd());
				Assert.True(client.WaitForExit(20000));
				Assert.Contains(line + Environment.NewLine, output.ToString());
				// Returns standard output followed by standard error, so protocol lines printed on
				// either stream can be matched.
				return output + errors.Result;
			}
		}

		[Fact]
		public void ClientOfferingOnlySuitesTheServerDoesNotAllowIsRefusedWithHandshakeFailure()
		{
			using (RSA key = RSA.Create(2048))
			{
				CertificateChain chain = LoadChain(key);
				OnLoopback(listener =>
				{
					Task server = RunEchoServer(listener, s =>
					{
						s.Parameters.Certificate = chain;
						s.Parameters.Version = TlsVersion.TLS12;
						// Only one suite is allowed, and it differs from the one the client
						// offers, so the two sides share no suite.
						s.Parameters.AllowedSuites = Rebex.Net.TlsCipherSuite.ECDHE_RSA_WITH_AES_256_GCM_SHA384;
					});
					Assert.Throws<AuthenticationException>(() => Connect(listener, SslProtocols.Tls12, new[] { TlsCipherSuite.TLS_ECDHE_RSA_WITH_AES_128_GCM_SHA256 }));
					TlsException refused = ServerFailure(server);
					// 40 is the TLS handshake_failure alert.
					Assert.Equal("40", refused.ProtocolCode);
					Assert.Contains("Client provided no supported cipher", refused.Message);
				});
			}
		}

		[Fact]
		public void RequiredClientCertificateMissingIsRefused()
		{
			using (RSA key = RSA.Create(2048))
			{
				CertificateChain chain = LoadChain(key);
				OnLoopback(listener =>
				{
					Task server = RunEchoServer(listener, s =>
					{
						s.Parameters.Certificate = chain;
						s.Parameters.Version = TlsVersion.TLS12;
						s.Parameters.CertificatePolicy = TlsCertificatePolicy.RequireClientCertificate;
					});
					// Connect presents no client certificate, so the server's required policy must
					// end the handshake.
					Assert.Throws<AuthenticationException>(() => Connect(listener, SslProtocols.Tls12));
					TlsException refused = ServerFailure(server);
					Assert.Equal("40", refused.ProtocolCode);
					Assert.Contains("no certificate", refused.Message);
				});
			}
		}

		/// <summary>
		/// The client's certificate goes to the server's ValidatingCertificate handlers after its
		/// CertificateVerify signature; the handler's verdict decides.
		/// </summary>
		[Theory]
		[InlineData(TlsCertificateAcceptance.Accepted)]
		[InlineData(TlsCertificateAcceptance.UnknownAuthority)]
		public void ClientCertificateIsCheckedByTheValidatingHandler(TlsCertificateAcceptance verdict)
		{
			using (RSA key = RSA.Create(2048))
			using (RSA clientKey = RSA.Create(2048))
			{
				CertificateChain chain = LoadChain(key);
				X509Certificate2 clientCertificate = new CertificateRequest("CN=client.test", clientKey, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
					.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(30));
				// Set from the server's callbacks; the handler's thumbprint is checked for both
				// verdicts, the post-negotiation one only on acceptance.
				string seenByHandler = null;
				string seenAfterNegotiation = null;
				OnLoopback(listener =>
				{
					Task server = RunEchoServer(listener, s =>
					{
						s.Parameters.Certificate = chain;
						s.Parameters.Version = TlsVersion.TLS12;
						s.Parameters.CertificatePolicy = TlsCertificatePolicy.RequireClientCertificate;
						// The handler records the leaf it was shown and returns the row's verdict.
						s.ValidatingCertificate += (sender, e) =>
						{
							seenByHandler = e.CertificateChain.LeafCertificate.Thumbprint;
							e.Result = verdict;
						};
					}, s => seenAfterNegotiation = s.ClientCertificate.LeafCertificate.Thumbprint);

					if (verdict == TlsCertificateAcceptance.Accepted)
					{
						using (SslStream client = ConnectWithCertificate(listener, clientCertificate))
						{
							Assert.Equal("signed by the client", Echo(client, "signed by the client"));
							client.ShutdownAsync().Wait();
						}
						Assert.True(server.Wait(TimeSpan.FromSeconds(20)));
						Assert.Equal(clientCertificate.Thumbprint, seenAfterNegotiation);
					}
					else
					{
						// On refusal the client's handshake must fail, and the post-negotiation
						// callback is expected never to run.
						Assert.Throws<AuthenticationException>(() => ConnectWithCertificate(listener, clientCertificate));
						TlsException refused = ServerFailure(server);
						// 48 is the TLS unknown_ca alert, which the UnknownAuthority verdict is
						// expected to produce.
						Assert.Equal("48", refused.ProtocolCode);
						Assert.Null(seenAfterNegotiation);
					}
					Assert.Equal(clientCertificate.Thumbprint, seenByHandler);
				});
			}
		}

		/// <summary>
		/// Negotiate on a secured socket renegotiates (HelloRequest, then a new handshake under
		/// renegotiation_info); the client's data sent before its new ClientHello is kept, and
		/// data goes on both ways under the new keys.
		/// </summary>
		[Fact]
		public void ServerRenegotiatesAndDataGoesOnBothWays()
		{
			using (RSA key = RSA.Create(2048))
			{
				CertificateChain chain = LoadChain(key);
				byte[] before = null;
				byte[] after = null;
				OnLoopback(listener =>
				{
					Task server = RunEchoServer(listener, s =>
					{
						s.Parameters.Certificate = chain;
						s.Parameters.Version = TlsVersion.TLS12;
					}, s =>
					{
						// The buffer is sized for "before"; whatever one Receive returns is sent
						// straight back.
						byte[] buffer = new byte[6];
						s.Send(buffer, 0, s.Receive(buffer, 0, buffer.Length));
						// tls-unique is read before and after Negotiate; different values show
						// that a new handshake completed.
						before = s.GetChannelBinding(ChannelBindingType.TlsUnique).BindingData;
						s.Negotiate();
						after = s.GetChannelBinding(ChannelBindingType.TlsUnique).BindingData;
					});
					using (SslStream client = Connect(listener, SslProtocols.Tls12))
					{
						Assert.Equal("before", Echo(client, "before"));
						Assert.Equal("after renegotiation", Echo(client, "after renegotiation"));
						client.ShutdownAsync().Wait();
					}
					Assert.True(server.Wait(TimeSpan.FromSeconds(20)));
					Assert.NotEqual(before, after);
				});
			}
		}

		/// <summary>
		/// Expects the server task to fault within 20 seconds and returns its inner exception,
		/// which must be exactly a TlsException.
		/// </summary>
		private static TlsException ServerFailure(Task server)
		{
			AggregateException failure = Assert.Throws<AggregateException>(() => server.Wait(TimeSpan.FromSeconds(20)));
			return Assert.IsType<TlsException>(failure.InnerException);
		}

		/// <summary>
		/// Unlike Connect, this offers the given certificate through the selection callback and
		/// accepts any server certificate, limited to TLS 1.2.
		/// </summary>
		private static SslStream ConnectWithCertificate(TcpListener listener, X509Certificate2 certificate)
		{
			TcpClient client = new TcpClient();
			client.Connect((IPEndPoint)listener.LocalEndpoint);
			SslStream stream = new SslStream(client.GetStream(), false);
			// AuthenticateAsClient throws if the handshake fails, so callers can assert
			// AuthenticationException around this helper.
			stream.AuthenticateAsClient(new SslClientAuthenticationOptions
			{
				TargetHost = "server.test",
				EnabledSslProtocols = SslProtocols.Tls12,
				RemoteCertificateValidationCallback = (sender, c, chain, errors) => true,
				LocalCertificateSelectionCallback = (sender, host, local, remote, issuers) => certificate,
			});
			return stream;
		}
	}
}
