/*
 * Checks that Certificate.LoadPfx reads a PFX written by .NET together with its private key. The
 * loaded key must sign what the public certificate verifies, and a wrong password must be refused.
 * MakePfx is internal so other test classes can reuse it; it writes the PFX to a temp file that
 * the caller must delete.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;
using Xunit;

namespace Security.Tests
{
	public class CertificateTests
	{
		internal static string MakePfx(AsymmetricAlgorithm key, string password, out X509Certificate2 made)
		{
			// RSA keys sign with PKCS#1 padding; any other key is cast to ECDsa and throws
			// InvalidCastException if it is not one.
			CertificateRequest request = key is RSA rsa
				? new CertificateRequest("CN=server.test, O=Test", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
				: new CertificateRequest("CN=server.test, O=Test", (ECDsa)key, HashAlgorithmName.SHA256);
			made = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(30));
			// A random GUID file name keeps tests running in parallel from sharing a file.
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pfx");
			File.WriteAllBytes(path, made.Export(X509ContentType.Pfx, password));
			return path;
		}

		[Theory]
		[InlineData("RSA")]
		[InlineData("ECDSA")]
		public void PfxLoadsAndItsKeySignsWhatTheCertificateVerifies(string kind)
		{
			using (AsymmetricAlgorithm key = kind == "RSA" ? RSA.Create(2048) : ECDsa.Create(ECCurve.NamedCurves.nistP256))
			{
				X509Certificate2 made;
				string path = MakePfx(key, "secret", out made);
				try
				{
					Certificate certificate = Certificate.LoadPfx(path, "secret");

					// The loaded certificate must carry the same DER, thumbprint and common name
					// as the .NET one.
					Assert.Equal(made.RawData, certificate.GetRawCertData());
					Assert.Equal(made.Thumbprint, certificate.Thumbprint);
					Assert.Equal("server.test", certificate.GetCommonName());
					Assert.True(certificate.HasPrivateKey());

					var parameters = new SignatureParameters { HashAlgorithm = HashingAlgorithmId.SHA256, Format = SignatureFormat.Ieee1363 };
					byte[] message = { 10, 20, 30 };
					byte[] signature = certificate.SignMessage(message, parameters);
					Assert.True(certificate.VerifyMessage(message, signature, parameters));

					// Built from DER alone, so it has no private key yet still verifies the
					// signature made with the PFX key; flipping the low bit of the first signature
					// byte must make it fail.
					var publicOnly = new Certificate(made.RawData);
					Assert.False(publicOnly.HasPrivateKey());
					Assert.True(publicOnly.VerifyMessage(message, signature, parameters));
					signature[0] ^= 1;
					Assert.False(publicOnly.VerifyMessage(message, signature, parameters));
				}
				finally
				{
					File.Delete(path);
				}
			}
		}

		[Fact]
		public void WrongPfxPasswordIsRefused()
		{
			using (RSA key = RSA.Create(2048))
			{
				X509Certificate2 made;
				string path = MakePfx(key, "secret", out made);
				try
				{
					// ThrowsAny also accepts subclasses of CryptographicException.
					Assert.ThrowsAny<CryptographicException>(() => Certificate.LoadPfx(path, "wrong"));
				}
				finally
				{
					File.Delete(path);
				}
			}
		}
	}
}
