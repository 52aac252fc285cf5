/*
 * Tests TLS 1.3 client certificate handling in the library's server, with SslStream as the client
 * and the TlsServerTests helpers for the listener, echo server and server chain. Each test sets
 * the server's CertificatePolicy and may hook ValidatingCertificate. It then checks one of two
 * outcomes: the certificate reaches the handler and the negotiated socket unchanged, or a refusal
 * or missing certificate surfaces as an alert on the client and an exception on the server task.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Rebex.Net;
using Rebex.Security.Certificates;
using Xunit;

namespace Security.Tests
{
	public class TlsClientCertificateTests
	{
		/// <summary>
		/// Self-signs a certificate for an RSA or ECDSA key and reloads it from a
		/// password-protected PFX. The returned certificate carries its private key as a loaded
		/// PKCS#12 object, independent of the temporary one disposed here.
		/// </summary>
		private static X509Certificate2 MakeClientCertificate(AsymmetricAlgorithm key)
		{
			CertificateRequest request = key is RSA rsa
				? new CertificateRequest("CN=client.test", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
				: new CertificateRequest("CN=client.test", (ECDsa)key, HashAlgorithmName.SHA256);
			using (X509Certificate2 made = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(30)))
			{
				return X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pfx, "secret"), "secret");
			}
		}

		/// <summary>
		/// Like the TLS 1.2 helper but limited to TLS 1.3; the certificate is given both in
		/// ClientCertificates and through the selection callback.
		/// </summary>
		private static SslStream ConnectWithCertificate(TcpListener listener, X509Certificate2 certificate)
		{
			TcpClient tcp = new TcpClient();
			tcp.Connect((IPEndPoint)listener.LocalEndpoint);
			SslStream stream = new SslStream(tcp.GetStream(), false);
			stream.AuthenticateAsClient(new SslClientAuthenticationOptions
			{
				TargetHost = "server.test",
				EnabledSslProtocols = SslProtocols.Tls13,
				ClientCertificates = new X509CertificateCollection { certificate },
				LocalCertificateSelectionCallback = (sender, host, certificates, remote, issuers) => certificate,
				RemoteCertificateValidationCallback = (sender, remote, chain, errors) => true,
			});
			return stream;
		}

		[Theory]
		[InlineData("RSA")]
		[InlineData("ECDSA")]
		public void AcceptedClientCertificateIsReadBackByTheServer(string keyKind)
		{
			using (ECDsa serverKey = ECDsa.Create(ECCurve.NamedCurves.nistP256))
			using (AsymmetricAlgorithm clientKey = keyKind == "RSA" ? RSA.Create(2048) : ECDsa.Create(ECCurve.NamedCurves.nistP256))
			using (X509Certificate2 clientCertificate = MakeClientCertificate(clientKey))
			{
				CertificateChain serverChain = TlsServerTests.LoadChain(serverKey);
				// Set from the server callbacks: the leaf the handler saw, then the client and
				// server leaves read after negotiation.
				byte[] validated = null;
				byte[] readBack = null;
				byte[] ownBack = null;

				TlsServerTests.OnLoopback(listener =>
				{
					Task server = TlsServerTests.RunEchoServer(listener, s =>
					{
						s.Parameters.Certificate = serverChain;
						s.Parameters.Version = TlsVersion.TLS13;
						s.Parameters.CertificatePolicy = TlsCertificatePolicy.RequireClientCertificate;
						s.ValidatingCertificate += (sender, e) =>
						{
							validated = e.CertificateChain.LeafCertificate.GetRawCertData();
							// Accepting lets the handshake finish, so the post-negotiation
							// callback runs and fills readBack and ownBack.
							e.Result = TlsCertificateAcceptance.Accept;
						};
					}, s =>
					{
						readBack = s.ClientCertificate.LeafCertificate.GetRawCertData();
						ownBack = s.ServerCertificate.LeafCertificate.GetRawCertData();
					});

					try {
					using (SslStream client = ConnectWithCertificate(listener, clientCertificate))
					{
						Assert.Equal("with a certificate", TlsServerTests.Echo(client, "with a certificate"));
						client.ShutdownAsync().Wait();
					}
					} catch (Exception ex) { string sx = "none"; try { server.Wait(5000); } catch (Exception e2) { sx = e2.ToString(); } System.IO.File.AppendAllText("/tmp/cc-flake.txt", sx + "\n=== client:\n" + ex + "\n#####\n"); throw; }
					Assert.True(server.Wait(TimeSpan.FromSeconds(20)));
					// All three checks compare raw DER, so the certificate must reach both the
					// handler and the socket unchanged.
					Assert.Equal(clientCertificate.RawData, validated);
					Assert.Equal(clientCertificate.RawData, readBack);
					Assert.Equal(serverChain.LeafCertificate.GetRawCertData(), ownBack);
				});
			}
		}

		[Fact]
		public void RefusedClientCertificateFailsTheHandshakeWithAnAlert()
		{
			using (ECDsa serverKey = ECDsa.Create(ECCurve.NamedCurves.nistP256))
			using (ECDsa clientKey = ECDsa.Create(ECCurve.NamedCurves.nistP256))
			using (X509Certificate2 clientCertificate = MakeClientCertificate(clientKey))
			{
				CertificateChain serverChain = TlsServerTests.LoadChain(serverKey);
				// Set by the handler, which shows that the refusal came from its verdict rather
				// than an earlier failure.
				bool asked = false;

				TlsServerTests.OnLoopback(listener =>
				{
					Task server = TlsServerTests.RunEchoServer(listener, s =>
					{
						s.Parameters.Certificate = serverChain;
						s.Parameters.Version = TlsVersion.TLS13;
						s.Parameters.CertificatePolicy = TlsCertificatePolicy.RequireClientCertificate;
						s.ValidatingCertificate += (sender, e) =>
						{
							asked = true;
							// The Bad verdict is expected to reach the client as a bad certificate
							// alert.
							e.Result = TlsCertificateAcceptance.Bad;
						};
					});

					// In TLS 1.3 the client's certificate follows the server's Finished, so the
					// client learns of the refusal from the alert when it next reads (it writes
					// nothing: the server may have closed by then).
					Exception failure = Record.Exception(() =>
					{
						using (SslStream client = ConnectWithCertificate(listener, clientCertificate))
						{
							client.Read(new byte[16], 0, 16);
						}
					});
					// The alert may surface during authentication or on the read, as
					// AuthenticationException or IOException; either way its text must name the
					// alert.
					Assert.True(failure is AuthenticationException || failure is System.IO.IOException, failure == null ? "no failure" : failure.ToString());
					Assert.Contains("alert bad certificate", failure.ToString(), StringComparison.OrdinalIgnoreCase);

					AggregateException serverFailure = Assert.Throws<AggregateException>(() => server.Wait(TimeSpan.FromSeconds(20)));
					TlsException refusal = Assert.IsAssignableFrom<TlsException>(serverFailure.InnerException);
					// The server's TlsException message is expected to mention the client
					// certificate's subject name.
					Assert.Contains("client.test", refusal.Message);
					Assert.True(asked);
				});
			}
		}

		[Fact]
		public void AllowedClientCertificateMayBeLeftOut()
		{
			using (ECDsa serverKey = ECDsa.Create(ECCurve.NamedCurves.nistP256))
			{
				CertificateChain serverChain = TlsServerTests.LoadChain(serverKey);
				bool asked = false;
				// Starts true, so the final assertion fails unless the post-negotiation callback
				// actually ran and found no certificate.
				bool readBack = true;

				TlsServerTests.OnLoopback(listener =>
				{
					Task server = TlsServerTests.RunEchoServer(listener, s =>
					{
						s.Parameters.Certificate = serverChain;
						s.Parameters.Version = TlsVersion.TLS13;
						s.Parameters.CertificatePolicy = TlsCertificatePolicy.AllowClientCertificate;
						// The handler only records that it was called; with no certificate sent it
						// must not be.
						s.ValidatingCertificate += (sender, e) => asked = true;
					}, s => readBack = s.ClientCertificate != null);

					// Plain Connect presents no certificate, which AllowClientCertificate must
					// tolerate through to a working echo.
					using (SslStream client = TlsServerTests.Connect(listener, SslProtocols.Tls13))
					{
						Assert.Equal("without a certificate", TlsServerTests.Echo(client, "without a certificate"));
						client.ShutdownAsync().Wait();
					}
					Assert.True(server.Wait(TimeSpan.FromSeconds(20)));
					Assert.False(asked);
					Assert.False(readBack);
				});
			}
		}

		[Fact]
		public void RequiredClientCertificateLeftOutFailsWithAnAlert()
		{
			using (ECDsa serverKey = ECDsa.Create(ECCurve.NamedCurves.nistP256))
			{
				CertificateChain serverChain = TlsServerTests.LoadChain(serverKey);

				TlsServerTests.OnLoopback(listener =>
				{
					Task server = TlsServerTests.RunEchoServer(listener, s =>
					{
						s.Parameters.Certificate = serverChain;
						s.Parameters.Version = TlsVersion.TLS13;
						s.Parameters.CertificatePolicy = TlsCertificatePolicy.RequireClientCertificate;
					});

					// The client sends no certificate, so its handshake may finish before the
					// server reacts; the certificate required alert is therefore awaited on a
					// read.
					Exception failure = Record.Exception(() =>
					{
						using (SslStream client = TlsServerTests.Connect(listener, SslProtocols.Tls13))
						{
							client.Read(new byte[16], 0, 16);
						}
					});
					Assert.True(failure is AuthenticationException || failure is System.IO.IOException, failure == null ? "no failure" : failure.ToString());
					Assert.Contains("alert certificate required", failure.ToString(), StringComparison.OrdinalIgnoreCase);

					AggregateException serverFailure = Assert.Throws<AggregateException>(() => server.Wait(TimeSpan.FromSeconds(20)));
					// Only the exception type is checked on the server side here, not its message.
					Assert.IsAssignableFrom<TlsException>(serverFailure.InnerException);
				});
			}
		}
	}
}
