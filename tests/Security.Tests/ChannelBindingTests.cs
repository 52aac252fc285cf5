/*
 * Checks three things about the library's ChannelBinding. TLS data must be prefixed with the
 * binding type's label. A tls-server-end-point binding taken by the library's TLS server must
 * match the one the .NET SslStream client sees. Bad constructor arguments must be refused. The
 * loopback test uses the echo server and client helpers of TlsServerTests.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Authentication;
using System.Security.Authentication.ExtendedProtection;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using galnovex;
using Rebex.Net;
using Rebex.Security.Certificates;
using Rebex.Security.Authentication;
using Xunit;
using ChannelBinding = Rebex.Security.Authentication.ChannelBinding;

namespace Security.Tests
{
	public class ChannelBindingTests
	{
		[Fact]
		public void TlsDataIsPrefixedWithTheBindingTypesLabel()
		{
			byte[] certificateHash = { 0xAA, 0xBB, 0xCC };
			ChannelBinding binding = ChannelBinding.FromTlsData(ChannelBindingSpecification.FromType(ChannelBindingType.TlsServerEndPoint), certificateHash);

			Assert.Equal(ChannelBindingType.TlsServerEndPoint, binding.Type);
			// "tls-server-end-point:" is 21 ASCII bytes, plus 3 hash bytes gives 24, with the hash
			// starting at index 21.
			Assert.Equal(24, binding.BindingData.Length);
			Assert.Equal("tls-server-end-point:", Encoding.ASCII.GetString(binding.BindingData, 0, 21));
			Assert.Equal(certificateHash, binding.BindingData.AsSpan(21).ToArray());
			Assert.False(binding.IsEmpty);

			ChannelBinding unique = ChannelBinding.FromTlsData(ChannelBindingSpecification.TlsUnique, new byte[12]);
			// "tls-unique:" is 11 bytes, plus the 12 data bytes gives 23.
			Assert.Equal(23, unique.BindingData.Length);
			Assert.True(ChannelBinding.CreateEmpty(ChannelBindingSpecification.TlsUnique).IsEmpty);
		}

		[Theory]
		[InlineData("RSA", TlsVersion.TLS13, SslProtocols.Tls13)]
		[InlineData("ECDSA", TlsVersion.TLS12, SslProtocols.Tls12)]
		public void ServerEndPointBindingOfTheServerMatchesTheClients(string keyKind, TlsVersion version, SslProtocols protocol)
		{
			using (AsymmetricAlgorithm key = keyKind == "RSA" ? RSA.Create(2048) : ECDsa.Create(ECCurve.NamedCurves.nistP256))
			{
				CertificateChain chain = TlsServerTests.LoadChain(key);
				TlsServerTests.OnLoopback(listener =>
				{
					// The server callback stores its findings in these locals; they are asserted
					// only after server.Wait, once the callback has run.
					ChannelBinding serverBinding = null;
					bool serverHas = false;
					Task server = TlsServerTests.RunEchoServer(listener, s =>
					{
						s.Parameters.Certificate = chain;
						s.Parameters.Version = version;
					}, s =>
					{
						serverHas = s.HasChannelBinding(ChannelBindingType.TlsServerEndPoint);
						serverBinding = s.GetChannelBinding(ChannelBindingType.TlsServerEndPoint);
						Assert.Equal("server.test", s.ServerCertificate.LeafCertificate.GetCommonName());
						Assert.Null(s.ClientCertificate);
					});
					byte[] clientToken;
					using (SslStream client = TlsServerTests.Connect(listener, protocol))
					{
						// The framework's token sits in unmanaged memory, so its bytes are copied
						// out with Marshal.Copy before the token is disposed.
						using (System.Security.Authentication.ExtendedProtection.ChannelBinding token = client.TransportContext.GetChannelBinding(ChannelBindingKind.Endpoint))
						{
							clientToken = new byte[token.Size];
							Marshal.Copy(token.DangerousGetHandle(), clientToken, 0, token.Size);
						}
						Assert.Equal("ping", TlsServerTests.Echo(client, "ping"));
						// Shutting down TLS before disposing lets the echo server end its session
						// before the wait below.
						client.ShutdownAsync().Wait();
					}
					// The 20-second limit makes a hung server fail the test instead of blocking
					// it.
					Assert.True(server.Wait(TimeSpan.FromSeconds(20)));

					Assert.True(serverHas);
					Assert.Equal(ChannelBindingType.TlsServerEndPoint, serverBinding.Type);
					Assert.False(serverBinding.IsEmpty);
					// The framework's token may put a header before the "tls-server-end-point:"
					// label and the certificate hash; the label and hash end it.
					Assert.True(clientToken.Length >= serverBinding.BindingData.Length);
					Assert.Equal(serverBinding.BindingData, clientToken.AsSpan(clientToken.Length - serverBinding.BindingData.Length).ToArray());
					// The certificates are signed with SHA-256, so RFC 5929 hashes them with SHA-256.
					byte[] certificateHash = SHA256.HashData(chain.LeafCertificate.GetRawCertData());
					Assert.Equal(certificateHash, serverBinding.BindingData.AsSpan(21).ToArray());
				});
			}
		}

		[Fact]
		public void UnknownBindingTypeIsRefused()
		{
			Assert.Throws<ArgumentException>(() => new ChannelBinding((ChannelBindingType)7, new byte[1]));
			Assert.Throws<ArgumentNullException>(() => new ChannelBinding(ChannelBindingType.TlsUnique, null));
		}
	}
}
