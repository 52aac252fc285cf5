/*
 * Checks that keys imported into AsymmetricKeyAlgorithm sign and verify. Private keys come in as
 * PKCS#8 bytes through Load, and public keys as SubjectPublicKeyInfo bytes. Results are
 * cross-checked against the .NET key that made them, or against a fixed expected signature. A
 * public-only key must verify but refuse to sign.
 */
using System.Security.Cryptography;
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;
using Xunit;

namespace Security.Tests
{
	public class AsymmetricKeyTests
	{
		private static AsymmetricKeyAlgorithm Load(byte[] pkcs8)
		{
			var info = new PrivateKeyInfo();
			// The PKCS#8 bytes are handed to oysgv with a null second argument before the info is
			// imported into a fresh key; the caller owns and disposes the returned key.
			info.oysgv(pkcs8, null);
			var key = new AsymmetricKeyAlgorithm();
			key.ImportKey(info);
			return key;
		}

		[Theory]
		[InlineData("RSA", SignaturePaddingScheme.Default)]
		[InlineData("RSA", SignaturePaddingScheme.Pss)]
		[InlineData("P-256", SignaturePaddingScheme.Default)]
		[InlineData("P-521", SignaturePaddingScheme.Default)]
		public void LoadedKeySignsAndTheSignatureVerifies(string kind, SignaturePaddingScheme padding)
		{
			AsymmetricAlgorithm dotnet = kind == "RSA" ? (AsymmetricAlgorithm)RSA.Create(2048)
				: ECDsa.Create(kind == "P-256" ? ECCurve.NamedCurves.nistP256 : ECCurve.NamedCurves.nistP521);
			byte[] message = { 1, 2, 3, 4, 5 };
			// Ieee1363 is the fixed-width r||s form that .NET ECDsa.VerifyData expects by default,
			// so the EC cases can be checked by .NET below.
			var parameters = new SignatureParameters { HashAlgorithm = HashingAlgorithmId.SHA384, PaddingScheme = padding, Format = SignatureFormat.Ieee1363 };

			using (AsymmetricKeyAlgorithm key = Load(dotnet.ExportPkcs8PrivateKey()))
			{
				Assert.False(key.PublicOnly);
				byte[] signature = key.SignMessage(message, parameters);

				Assert.True(key.VerifyMessage(message, signature, parameters));
				// RSA cases map Pss to RSASignaturePadding.Pss and Default to Pkcs1; for EC keys
				// the padding value plays no part in the .NET check.
				bool byDotnet = dotnet is RSA rsa
					? rsa.VerifyData(message, signature, HashAlgorithmName.SHA384, padding == SignaturePaddingScheme.Pss ? RSASignaturePadding.Pss : RSASignaturePadding.Pkcs1)
					: ((ECDsa)dotnet).VerifyData(message, signature, HashAlgorithmName.SHA384);
				Assert.True(byDotnet);

				// Flipping one bit in the middle byte must make verification fail, showing the
				// earlier true result depends on the signature bytes.
				signature[signature.Length / 2] ^= 0x40;
				Assert.False(key.VerifyMessage(message, signature, parameters));
			}
		}

		[Fact]
		public void Ed25519KeySignsAsRfc8032Test1()
		{
			// Ed25519 signing is deterministic, so the whole signature for the empty message can
			// be compared byte for byte with the expected one.
			byte[] pkcs8 = System.Convert.FromHexString("302e020100300506032b657004220420" + "9d61b19deffd5a60ba844af492ec2cc44449c5697b326919703bac031cae7f60");
			byte[] expected = System.Convert.FromHexString("e5564300c360ac729086e2cc806e828a84877f1eb8e5d974d873e065224901555fb8821590a33bacc61e39701cf9b46bd25bf5f0595bbe24655141438e7a100b");
			var parameters = new SignatureParameters { HashAlgorithm = HashingAlgorithmId.SHA512 };

			using (AsymmetricKeyAlgorithm key = Load(pkcs8))
			{
				byte[] signature = key.SignMessage(new byte[0], parameters);
				Assert.Equal(expected, signature);
				Assert.True(key.VerifyMessage(new byte[0], signature, parameters));
				signature[10] ^= 1;
				Assert.False(key.VerifyMessage(new byte[0], signature, parameters));
			}
		}

		[Fact]
		public void PublicKeyVerifiesButCannotSign()
		{
			using (ECDsa dotnet = ECDsa.Create(ECCurve.NamedCurves.nistP384))
			using (var key = new AsymmetricKeyAlgorithm())
			{
				var publicInfo = new PublicKeyInfo();
				Asn1Internal.Asn1Decoder.Decode(publicInfo, dotnet.ExportSubjectPublicKeyInfo());
				key.ImportKey(publicInfo);
				var parameters = new SignatureParameters { HashAlgorithm = HashingAlgorithmId.SHA256, Format = SignatureFormat.Ieee1363 };
				byte[] message = { 9, 8, 7 };

				Assert.True(key.PublicOnly);
				// .NET ECDsa.SignData returns the Ieee1363 form by default, matching the
				// parameters; SignMessage must then throw CryptographicException because no
				// private key was imported.
				Assert.True(key.VerifyMessage(message, dotnet.SignData(message, HashAlgorithmName.SHA256), parameters));
				Assert.Throws<CryptographicException>(() => key.SignMessage(message, parameters));
			}
		}
	}
}
