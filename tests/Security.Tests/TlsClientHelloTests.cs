using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Rebex.Net;
using Rebex.Security.Certificates;
using Xunit;

namespace Security.Tests
{
	public class TlsClientHelloTests
	{
		[Fact]
		public void ClientHelloHandlerSeesTheOfferAndPicksCertificateAndProtocol()
		{
			RunClientHelloHandler(TlsVersion.TLS13, SslProtocols.Tls13);
		}

		[Fact]
		public void ClientHelloHandlerPicksCertificateAndProtocolOverTls12()
		{
			RunClientHelloHandler(TlsVersion.TLS12, SslProtocols.Tls12);
		}

		private static void RunClientHelloHandler(TlsVersion serverVersion, SslProtocols clientProtocols)
		{
			using (RSA defaultKey = RSA.Create(2048))
			using (ECDsa chosenKey = ECDsa.Create(ECCurve.NamedCurves.nistP256))
			{
				CertificateChain defaultChain = TlsServerTests.LoadChain(defaultKey);
				CertificateChain chosenChain = TlsServerTests.LoadChain(chosenKey);
				string seenName = null;
				string[] seenProtocols = null;

				TlsServerTests.OnLoopback(listener =>
				{
					Task server = TlsServerTests.RunEchoServer(listener, s =>
					{
						s.Parameters.Certificate = defaultChain;
						s.Parameters.Version = serverVersion;
						s.ClientHelloReceived += (sender, e) =>
						{
							seenName = e.ServerName;
							seenProtocols = e.GetApplicationProtocols().ToArray();
							e.SetServerCertificates(chosenChain);
							e.ApplicationProtocol = "proto-b";
						};
					});

					TcpClient tcp = new TcpClient();
					tcp.Connect((IPEndPoint)listener.LocalEndpoint);
					byte[] received = null;
					using (SslStream client = new SslStream(tcp.GetStream(), false))
					{
						client.AuthenticateAsClient(new SslClientAuthenticationOptions
						{
							TargetHost = "server.test",
							EnabledSslProtocols = clientProtocols,
							ApplicationProtocols = new List<SslApplicationProtocol>
							{
								new SslApplicationProtocol("proto-a"),
								new SslApplicationProtocol("proto-b"),
							},
							RemoteCertificateValidationCallback = (sender, certificate, chain, errors) =>
							{
								received = certificate.GetRawCertData();
								return true;
							},
						});

						Assert.Equal("proto-b", client.NegotiatedApplicationProtocol.ToString());
						Assert.Equal(chosenChain.LeafCertificate.GetRawCertData(), received);
						Assert.Equal("after the hello", TlsServerTests.Echo(client, "after the hello"));
						client.ShutdownAsync().Wait();
					}
					Assert.True(server.Wait(TimeSpan.FromSeconds(20)));
					Assert.Equal("server.test", seenName);
					Assert.Equal(new[] { "proto-a", "proto-b" }, seenProtocols);
				});
			}
		}
	}
}
