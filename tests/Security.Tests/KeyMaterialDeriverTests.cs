/*
 * Checks elliptic-curve key agreement through AsymmetricKeyAlgorithm and KeyMaterialDeriver.
 * NewEcdhKey makes a fresh key per party, and Derive pairs one party's private key with the other
 * party's mkmwk() output. Agreement is shown by deriving from both sides and comparing the bytes,
 * while a third party's key must give different bytes. The curve25519 test also runs
 * galnovex.qpivg.X25519 directly against the RFC 7748 vectors. The last test covers HMAC
 * derivation needing a key, and refusal of an unrecognized function name.
 */
using System;
using System.Security.Cryptography;
using Rebex.Security.Cryptography;
using Xunit;

namespace Security.Tests
{
	public class KeyMaterialDeriverTests
	{
		/// <summary>
		/// Generates a new ECDH key pair on the named curve; the caller owns it and disposes it.
		/// </summary>
		private static AsymmetricKeyAlgorithm NewEcdhKey(string curve)
		{
			var key = new AsymmetricKeyAlgorithm();
			key.GenerateKey(AsymmetricKeyAlgorithmId.ECDH, curve);
			return key;
		}

		/// <summary>
		/// Builds a new deriver for each call and disposes it after one derivation, so the same
		/// parameters object can be reused across calls and directions.
		/// </summary>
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
				// HASH with SHA-256 yields 32 bytes, as the next line asserts; both sides use the
				// same prepend and append bytes, so agreement must still hold with them.
				var parameters = new KeyDerivationParameters { KeyDerivationFunction = "HASH", HashAlgorithm = HashingAlgorithmId.SHA256, SecretPrepend = new byte[] { 1 }, SecretAppend = new byte[] { 2 } };

				byte[] aliceKey = Derive(alice, bob, parameters);
				Assert.Equal(32, aliceKey.Length);
				Assert.Equal(aliceKey, Derive(bob, alice, parameters));
				// Eve paired with Bob must give different bytes, so the result depends on the
				// private key and not only on the parameters.
				Assert.NotEqual(aliceKey, Derive(eve, bob, parameters));

				// TRUNCATE is given no hash algorithm; only agreement of the two directions is
				// checked, not the length.
				var raw = new KeyDerivationParameters { KeyDerivationFunction = "TRUNCATE" };
				Assert.Equal(Derive(alice, bob, raw), Derive(bob, alice, raw));
			}
		}

		[Fact]
		public void Curve25519AgreesAsInRfc7748()
		{
			using (AsymmetricKeyAlgorithm alice = NewEcdhKey("curve25519"))
			using (AsymmetricKeyAlgorithm bob = NewEcdhKey("curve25519"))
			{
				var raw = new KeyDerivationParameters { KeyDerivationFunction = "TRUNCATE" };
				// The test expects a curve25519 key's mkmwk() output to be 32 bytes.
				Assert.Equal(32, alice.mkmwk().Length);
				Assert.Equal(Derive(alice, bob, raw), Derive(bob, alice, raw));
			}

			// RFC 7748 section 6.1.
			byte[] alicePrivate = Convert.FromHexString("77076d0a7318a57d3c16c17251b26645df4c2f87ebc0992ab177fba51db92c2a");
			byte[] bobPrivate = Convert.FromHexString("5dab087e624a8a4b79e17f8b83800ee66f3bb1292618b6fd1c2f8b27ff88e0eb");
			// The RFC 7748 base point u = 9, written as 32 little-endian bytes with all other
			// bytes zero.
			byte[] basePoint = new byte[32];
			basePoint[0] = 9;
			byte[] alicePublic = galnovex.qpivg.X25519(alicePrivate, basePoint);
			byte[] bobPublic = galnovex.qpivg.X25519(bobPrivate, basePoint);
			Assert.Equal(Convert.FromHexString("8520f0098930a754748b7ddcb43ef75a0dbf3a0d26381af4eba4a98eaa9b4e6a"), alicePublic);
			Assert.Equal(Convert.FromHexString("de9edb7d7b7dc1b4d35b61c2ece435373f8343c85b78674dadfc7e146f882b4f"), bobPublic);
			byte[] shared = Convert.FromHexString("4a5d9d5ba4ce2de1728e3bf480350f25e07e21c947d19e3376f09b3c1e161742");
			// Both orders of X25519 must reach the same shared value, each from one private key
			// and the other side's public value.
			Assert.Equal(shared, galnovex.qpivg.X25519(alicePrivate, bobPublic));
			Assert.Equal(shared, galnovex.qpivg.X25519(bobPrivate, alicePublic));
		}

		[Fact]
		public void HmacNeedsAKeyAndUnknownFunctionsAreRefused()
		{
			using (AsymmetricKeyAlgorithm alice = NewEcdhKey("P-256"))
			using (AsymmetricKeyAlgorithm bob = NewEcdhKey("P-256"))
			{
				var hmac = new KeyDerivationParameters { KeyDerivationFunction = "HMAC", HashAlgorithm = HashingAlgorithmId.SHA384 };
				// The parameters name HMAC but set no HmacKey, so derivation must throw; the same
				// object is then reused with a key.
				Assert.Throws<CryptographicException>(() => Derive(alice, bob, hmac));

				hmac.HmacKey = new byte[] { 7, 7, 7 };
				Assert.Equal(Derive(alice, bob, hmac), Derive(bob, alice, hmac));
				// 48 bytes is the SHA-384 output size, so the HMAC result has the hash's full
				// length.
				Assert.Equal(48, Derive(alice, bob, hmac).Length);

				// An unrecognized function name such as NONE is refused with
				// CryptographicException rather than falling back to raw output.
				Assert.Throws<CryptographicException>(() => Derive(alice, bob, new KeyDerivationParameters { KeyDerivationFunction = "NONE" }));
			}
		}
	}
}
