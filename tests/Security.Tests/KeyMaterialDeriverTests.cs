using System.Security.Cryptography;
using Rebex.Security.Cryptography;
using Xunit;

namespace Security.Tests
{
	public class KeyMaterialDeriverTests
	{
		private static AsymmetricKeyAlgorithm NewEcdhKey(string curve)
		{
			var key = new AsymmetricKeyAlgorithm();
			key.GenerateKey(AsymmetricKeyAlgorithmId.ECDH, curve);
			return key;
		}

		private static byte[] Derive(AsymmetricKeyAlgorithm own, AsymmetricKeyAlgorithm other, KeyDerivationParameters parameters)
		{
			using (KeyMaterialDeriver deriver = own.GetKeyMaterialDeriver(other.mkmwk()))
			{
				return deriver.DeriveKeyMaterial(parameters);
			}
		}

		[Theory]
		[InlineData("P-256")]
		[InlineData("P-384")]
		[InlineData("P-521")]
		public void TwoPartiesDeriveTheSameKeyMaterial(string curve)
		{
			using (AsymmetricKeyAlgorithm alice = NewEcdhKey(curve))
			using (AsymmetricKeyAlgorithm bob = NewEcdhKey(curve))
			using (AsymmetricKeyAlgorithm eve = NewEcdhKey(curve))
			{
				var parameters = new KeyDerivationParameters { KeyDerivationFunction = "HASH", HashAlgorithm = HashingAlgorithmId.SHA256, SecretPrepend = new byte[] { 1 }, SecretAppend = new byte[] { 2 } };

				byte[] aliceKey = Derive(alice, bob, parameters);
				Assert.Equal(32, aliceKey.Length);
				Assert.Equal(aliceKey, Derive(bob, alice, parameters));
				Assert.NotEqual(aliceKey, Derive(eve, bob, parameters));

				var raw = new KeyDerivationParameters { KeyDerivationFunction = "TRUNCATE" };
				Assert.Equal(Derive(alice, bob, raw), Derive(bob, alice, raw));
			}
		}

		[Fact]
		public void HmacNeedsAKeyAndUnknownFunctionsAreRefused()
		{
			using (AsymmetricKeyAlgorithm alice = NewEcdhKey("P-256"))
			using (AsymmetricKeyAlgorithm bob = NewEcdhKey("P-256"))
			{
				var hmac = new KeyDerivationParameters { KeyDerivationFunction = "HMAC", HashAlgorithm = HashingAlgorithmId.SHA384 };
				Assert.Throws<CryptographicException>(() => Derive(alice, bob, hmac));

				hmac.HmacKey = new byte[] { 7, 7, 7 };
				Assert.Equal(Derive(alice, bob, hmac), Derive(bob, alice, hmac));
				Assert.Equal(48, Derive(alice, bob, hmac).Length);

				Assert.Throws<CryptographicException>(() => Derive(alice, bob, new KeyDerivationParameters { KeyDerivationFunction = "NONE" }));
			}
		}
	}
}
