/*
 * Derives key material from a CNG secret agreement between our private key and a peer's public
 * key. DeriveKeyMaterial dispatches on the KDF name. Each branch counts the optional parameters it
 * will pass, fills a buffer list of exactly that size, runs a fresh agreement and calls
 * BCryptDeriveKey through DeriveKey. Every derivation gets its own secret handle, which is
 * disposed right after use.
 */
using System.Security;
using System.Security.Cryptography;
using Rebex.Security.Cryptography;

namespace galnovex
{
	[SecuritySafeCritical]
	internal class ivwhb : KeyMaterialDeriver
	{
		private readonly kfisz.wihor publicKey;

		private readonly kfisz.wihor privateKey;

		/// <summary>
		/// Holds the handle from the latest AgreeSecret call; the derive methods dispose this same
		/// handle through their using blocks.
		/// </summary>
		private kfisz.afzpj secretHandle;

		public ivwhb(kfisz.wihor ownPrivateKey, kfisz.wihor otherPublicKey)
		{
			privateKey = ownPrivateKey;
			publicKey = otherPublicKey;
		}

		[SecuritySafeCritical]
		private void DisposePublicKey()
		{
			publicKey.Dispose();
		}

		/// <summary>
		/// Only the peer public key is released here; this class never disposes the private key
		/// handle passed to the constructor.
		/// </summary>
		internal override void curxy(bool disposing)
		{
			if (disposing)
			{
				DisposePublicKey();
			}
			base.curxy(disposing);
		}

		public override byte[] DeriveKeyMaterial(KeyDerivationParameters parameters)
		{
			// Matching is exact and case-sensitive, so any other name, including null, throws
			// CryptographicException.
			return parameters.KeyDerivationFunction switch
			{
				"HASH" => DeriveHash(parameters), 
				"HMAC" => DeriveHmac(parameters), 
				"TLS_PRF" => DeriveTlsPrf(parameters), 
				"TRUNCATE" => DeriveTruncate(), 
				_ => throw new CryptographicException("Unsupported key derivation function."), 
			};
		}

		/// <summary>
		/// TRUNCATE passes no parameter list at all.
		/// </summary>
		private byte[] DeriveTruncate()
		{
			using (kfisz.afzpj secret = AgreeSecret())
			{
				return DeriveKey(twqcv<fhhpx>.nmkwy, secret, "TRUNCATE");
			}
		}

		private byte[] DeriveHmac(KeyDerivationParameters parameters)
		{
			bool hasHmacKey = parameters.HmacKey != null && parameters.HmacKey.Length != 0;
			// The count must equal the number of entries added below, because the buffer array is
			// allocated at this size before the list is filled. For example, a hash algorithm, a
			// prepend and an HMAC key with no append gives 3.
			int count = CountHashAlgorithm(parameters) + CountSecretPrepend(parameters) + CountSecretAppend(parameters) + CountHmacKey(hasHmacKey);
			// With nothing to pass, the derivation uses the "HASH" function with no parameter list
			// rather than "HMAC".
			if (count == 0)
			{
				using (kfisz.afzpj secret = AgreeSecret())
				{
					return DeriveKey(twqcv<fhhpx>.nmkwy, secret, "HASH");
				}
			}
			twqcv<fhhpx> buffers = eyczm.pquku<fhhpx>(new fhhpx[count]);
			bxvus<fhhpx, nmbwx<fhhpx>> list = dvpkv.nuoke(buffers.xkhth);
			AddHashAlgorithm(parameters, ref list);
			AddSecretPrepend(parameters, ref list);
			AddSecretAppend(parameters, ref list);
			if (hasHmacKey)
			{
				fhhpx buffer = new fhhpx(kfisz.kznuw.fhdkt, parameters.HmacKey);
				list.nfvgm(buffer);
			}
			using (kfisz.afzpj secret = AgreeSecret())
			{
				return DeriveKey(buffers, secret, "HMAC");
			}
		}

		private byte[] DeriveTlsPrf(KeyDerivationParameters parameters)
		{
			if (parameters.uqmvk == null || parameters.uqmvk.Length == 0)
			{
				throw new CryptographicException("Label required.");
			}
			if (parameters.ogjhu == null || parameters.ogjhu.Length == 0)
			{
				throw new CryptographicException("Seed required.");
			}
			bool hasVersion = parameters.xvzlz != 0;
			// Label and seed always take two slots; the version and the hash algorithm add one
			// each when set.
			int count = 2 + CountHashAlgorithm(parameters) + CountHmacKey(hasVersion);
			if (count == 0)
			{
				using (kfisz.afzpj secret = AgreeSecret())
				{
					return DeriveKey(twqcv<fhhpx>.nmkwy, secret, "HASH");
				}
			}
			twqcv<fhhpx> buffers = eyczm.pquku<fhhpx>(new fhhpx[count]);
			bxvus<fhhpx, nmbwx<fhhpx>> list = dvpkv.nuoke(buffers.xkhth);
			// Entries are added in the order label, seed, optional version, then hash algorithm.
			fhhpx label = new fhhpx(kfisz.kznuw.cdajt, parameters.uqmvk);
			list.nfvgm(label);
			fhhpx seed = new fhhpx(kfisz.kznuw.cvydn, parameters.ogjhu);
			list.nfvgm(seed);
			if (hasVersion)
			{
				fhhpx version = new fhhpx(kfisz.kznuw.dtvge, (object)parameters.xvzlz);
				list.nfvgm(version);
			}
			AddHashAlgorithm(parameters, ref list);
			using (kfisz.afzpj secret = AgreeSecret())
			{
				return DeriveKey(buffers, secret, "TLS_PRF");
			}
		}

		private int CountHmacKey(bool present)
		{
			if (!present)
			{
				return 0;
			}
			return 1;
		}

		/// <summary>
		/// BCryptDeriveKey is called twice: first with a null output buffer to learn the size, then
		/// with an array of that size. An empty buffer set (uvgli) creates no prrhf and passes
		/// prrhf.kkyws instead.
		/// </summary>
		private static byte[] DeriveKey(twqcv<fhhpx> buffers, kfisz.afzpj secret, string function)
		{
			using (prrhf parameterList = (buffers.uvgli ? null : new prrhf(buffers)))
			{
				kfisz.khtab pParameterList = parameterList?.zoxcr() ?? prrhf.kkyws;
				Check(kfisz.BCryptDeriveKey(secret, function, ref pParameterList, null, 0u, out var pcbDerivedKey, 0u));
				byte[] derivedKey = new byte[(int)pcbDerivedKey];
				Check(kfisz.BCryptDeriveKey(secret, function, ref pParameterList, derivedKey, pcbDerivedKey, out pcbDerivedKey, 0u));
				return derivedKey;
			}
		}

		private byte[] DeriveHash(KeyDerivationParameters parameters)
		{
			int count = CountHashAlgorithm(parameters) + CountSecretPrepend(parameters) + CountSecretAppend(parameters);
			if (count == 0)
			{
				using (kfisz.afzpj secret = AgreeSecret())
				{
					return DeriveKey(twqcv<fhhpx>.nmkwy, secret, "HASH");
				}
			}
			twqcv<fhhpx> buffers = eyczm.pquku<fhhpx>(new fhhpx[count]);
			bxvus<fhhpx, nmbwx<fhhpx>> list = dvpkv.nuoke(buffers.xkhth);
			AddHashAlgorithm(parameters, ref list);
			AddSecretPrepend(parameters, ref list);
			AddSecretAppend(parameters, ref list);
			using (kfisz.afzpj secret = AgreeSecret())
			{
				return DeriveKey(buffers, secret, "HASH");
			}
		}

		private int CountSecretAppend(KeyDerivationParameters parameters)
		{
			if (parameters.SecretAppend == null || parameters.SecretAppend.Length == 0)
			{
				return 0;
			}
			return 1;
		}

		private int CountSecretPrepend(KeyDerivationParameters parameters)
		{
			if (parameters.SecretPrepend == null || parameters.SecretPrepend.Length == 0)
			{
				return 0;
			}
			return 1;
		}

		private int CountHashAlgorithm(KeyDerivationParameters parameters)
		{
			// Any nonzero HashingAlgorithmId counts as present, and zero means none.
			if ((uint)parameters.HashAlgorithm != 0)
			{
				return 1;
			}
			return 0;
		}

		private static void AddSecretAppend(KeyDerivationParameters parameters, ref bxvus<fhhpx, nmbwx<fhhpx>> list)
		{
			if (parameters.SecretAppend != null && parameters.SecretAppend.Length != 0)
			{
				fhhpx buffer = new fhhpx(kfisz.kznuw.kpnnt, parameters.SecretAppend);
				list.nfvgm(buffer);
			}
		}

		private static void AddSecretPrepend(KeyDerivationParameters parameters, ref bxvus<fhhpx, nmbwx<fhhpx>> list)
		{
			if (parameters.SecretPrepend != null && parameters.SecretPrepend.Length != 0)
			{
				fhhpx buffer = new fhhpx(kfisz.kznuw.itzmk, parameters.SecretPrepend);
				list.nfvgm(buffer);
			}
		}

		private static void AddHashAlgorithm(KeyDerivationParameters parameters, ref bxvus<fhhpx, nmbwx<fhhpx>> list)
		{
			if (parameters.HashAlgorithm != 0)
			{
				// The entry uses buffer type 0, and its value is the name string of the chosen
				// HashingAlgorithmId member.
				int bufferType = 0;
				HashingAlgorithmId hashingAlgorithmId = parameters.HashAlgorithm;
				fhhpx buffer = new fhhpx((kfisz.kznuw)bufferType, hashingAlgorithmId.ToString());
				list.nfvgm(buffer);
			}
		}

		private static void Check(uint status)
		{
			kfisz.lpnbs(status);
		}

		/// <summary>
		/// A new agreement runs on every call, so each derivation works from its own secret handle.
		/// </summary>
		private kfisz.afzpj AgreeSecret()
		{
			Check(kfisz.BCryptSecretAgreement(privateKey, publicKey, out secretHandle, 0u));
			return secretHandle;
		}
	}
}
