using System;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Rebex.Net;
using Rebex.Security.Certificates;
using Xunit;
using static Security.Tests.TlsServerTests;

namespace Security.Tests
{
	/// <summary>
	/// A server with the default versions (TLS 1.0 to 1.3) serving a client that offers no TLS 1.3:
	/// the TLS 1.3 core reads the ClientHello and hands the connection to the TLS 1.2 core.
	/// </summary>
	public class TlsFallbackTests
	{
		[Fact]
		public void DefaultServerServesTls12OnlyClientWithTls12Core()
		{
			using (RSA key = RSA.Create(2048))
			{
				CertificateChain chain = LoadChain(key);
				OnLoopback(listener =>
				{
					Task server = RunEchoServer(listener, s =>
					{
						s.Parameters.Certificate = chain;
					});
					using (SslStream client = Connect(listener, SslProtocols.Tls12))
					{
						Assert.Equal(SslProtocols.Tls12, client.SslProtocol);
						Assert.Equal("hello over TLS 1.2", Echo(client, "hello over TLS 1.2"));
						Assert.Equal("and back again", Echo(client, "and back again"));
						client.ShutdownAsync().Wait();
					}
					Assert.True(server.Wait(TimeSpan.FromSeconds(20)));
				});
			}
		}
	}
}
