using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using galnovex;
using Rebex.Net;
using TlsCipherSuite = System.Net.Security.TlsCipherSuite;
using Rebex.Security.Certificates;
using Xunit;

namespace Security.Tests
{
	public class TlsServerTests
	{
		/// <summary>
		/// What TlsServerSocket.Negotiate does once the product check (owsgh, which always refuses)
		/// has passed: the socket's handlers wrap the parameters and the core negotiates.
		/// </summary>
		internal static void NegotiateBehindProductCheck(TlsServerSocket server)
		{
			TlsParameters parameters = server.Parameters.Clone();
			parameters.CertificateVerifier = new wpvce(server, parameters.CertificateVerifier);
			parameters.yktrf = new nchbm(server, server, parameters.yktrf);
			enxxq<TlsVersion> result = server.CreateCore(parameters).eixil();
			if (result.upylm)
				throw new TlsException(result.spvvk.tvmav);
		}

		internal static CertificateChain LoadChain(AsymmetricAlgorithm key)
		{
			X509Certificate2 made;
			string path = CertificateTests.MakePfx(key, "secret", out made);
			try
			{
				return new CertificateChain(Certificate.LoadPfx(path, "secret"));
			}
			finally
			{
				File.Delete(path);
			}
		}

		/// <summary>
		/// Runs a test with a listener on a free loopback port, stopped afterwards.
		/// </summary>
		internal static void OnLoopback(Action<TcpListener> test)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			try
			{
				test(listener);
			}
			finally
			{
				listener.Stop();
			}
		}

		/// <summary>
		/// Accepts one connection, negotiates behind the product check, then echoes what it
		/// receives until the client closes, and shuts down.
		/// </summary>
		internal static Task RunEchoServer(TcpListener listener, Action<TlsServerSocket> configure, Action<TlsServerSocket> afterNegotiation = null)
		{
			return Task.Run(() =>
			{
				Socket accepted = listener.AcceptSocket();
				TlsServerSocket server = new TlsServerSocket(accepted);
				try
				{
					configure(server);
					NegotiateBehindProductCheck(server);
					if (afterNegotiation != null)
						afterNegotiation(server);
					byte[] buffer = new byte[4096];
					int n;
					while ((n = server.Receive(buffer, 0, buffer.Length)) > 0)
						server.Send(buffer, 0, n);
					server.Shutdown(SocketShutdown.Both);
				}
				finally
				{
					server.Close();
				}
			});
		}

		internal static SslStream Connect(TcpListener listener, SslProtocols protocols, TlsCipherSuite[] suites = null)
		{
			TcpClient client = new TcpClient();
			client.Connect((IPEndPoint)listener.LocalEndpoint);
			SslStream stream = new SslStream(client.GetStream(), false);
			SslClientAuthenticationOptions options = new SslClientAuthenticationOptions
			{
				TargetHost = "server.test",
				EnabledSslProtocols = protocols,
				RemoteCertificateValidationCallback = (sender, certificate, chain, errors) => true,
			};
			if (suites != null)
				options.CipherSuitesPolicy = new CipherSuitesPolicy(suites);
			stream.AuthenticateAsClient(options);
			return stream;
		}

		internal static string Echo(SslStream stream, string text)
		{
			byte[] sent = Encoding.ASCII.GetBytes(text);
			stream.Write(sent, 0, sent.Length);
			byte[] received = new byte[sent.Length];
			int total = 0;
			while (total < received.Length)
			{
				int n = stream.Read(received, total, received.Length - total);
				if (n == 0)
					break;
				total += n;
			}
			return Encoding.ASCII.GetString(received, 0, total);
		}

		[Theory]
		[InlineData("RSA", "TLS_AES_128_GCM_SHA256", "secp256r1", TlsCipherSuite.TLS_AES_128_GCM_SHA256)]
		[InlineData("ECDSA", "TLS_AES_256_GCM_SHA384", "secp384r1", TlsCipherSuite.TLS_AES_256_GCM_SHA384)]
		[InlineData("ECDSA", "TLS_CHACHA20_POLY1305_SHA256", "x25519", TlsCipherSuite.TLS_CHACHA20_POLY1305_SHA256)]
		public void Tls13HandshakeCarriesDataBothWaysAndShutsDown(string keyKind, string suite, string group, TlsCipherSuite expected)
		{
			using (AsymmetricAlgorithm key = keyKind == "RSA" ? RSA.Create(2048) : ECDsa.Create(ECCurve.NamedCurves.nistP256))
			{
				CertificateChain chain = LoadChain(key);
				OnLoopback(listener =>
				{
					Task server = RunEchoServer(listener, s =>
					{
						s.Parameters.Certificate = chain;
						s.Parameters.Version = TlsVersion.TLS13;
						s.Parameters.SetSymmetricCipherSuites(new TlsSymmetricCipherSuite(suite));
						s.Parameters.SetNamedGroups(GroupByName(group));
					});
					using (SslStream client = Connect(listener, SslProtocols.Tls13))
					{
						Assert.Equal(SslProtocols.Tls13, client.SslProtocol);
						Assert.Equal(expected, client.NegotiatedCipherSuite);
						Assert.Equal("hello over TLS 1.3", Echo(client, "hello over TLS 1.3"));
						client.ShutdownAsync().Wait();
					}
					Assert.True(server.Wait(TimeSpan.FromSeconds(20)));
				});
			}
		}

		private static TlsNamedGroup GroupByName(string name)
		{
			switch (name)
			{
				case "x25519": return TlsNamedGroup.X25519;
				case "secp384r1": return TlsNamedGroup.Secp384r1;
				default: return TlsNamedGroup.Secp256r1;
			}
		}
	}
}
