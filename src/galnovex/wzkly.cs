/*
 * Wraps a Windows CNG elliptic-curve key, held by either an ECDsaCng or an ECDiffieHellmanCng,
 * behind the base key interface. Static factories create a new key, import a PKCS#8 private key,
 * or import a public key. Each factory goes through a constructor that reads the curve name, OID
 * and element size from the CNG algorithm name. The wrapper then signs and verifies hashes with
 * ECDSA keys, derives shared key material with ECDH keys, and exports public and private key info.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	internal class wzkly : opgmy, vwlhi
	{
		private readonly AsymmetricKeyAlgorithmId algorithmId;
		private readonly string algorithmName;
		private readonly CngKey key;
		private readonly CngAlgorithm cngAlgorithm;
		/// <summary>
		/// Curve OID that bogqm writes into exported public key info as the algorithm parameter.
		/// </summary>
		private readonly string curveOid;
		/// <summary>
		/// Element size read from the CNG algorithm name; yvzxq needs it to turn a peer's raw
		/// public key bytes into a CNG blob.
		/// </summary>
		private readonly int elementSize;

		/// <summary>
		/// Returns null for any algorithm that is neither ECDsaCng nor ECDiffieHellmanCng.
		/// </summary>
		public static wzkly ijyok(AsymmetricAlgorithm algorithm, bool ownsAlgorithm)
		{
			if (algorithm is ECDsaCng)
				return new wzkly((ECDsaCng)algorithm, ownsAlgorithm);
			if (algorithm is ECDiffieHellmanCng)
				return new wzkly((ECDiffieHellmanCng)algorithm, ownsAlgorithm);
			return null;
		}

		private wzkly(ECDsaCng ecdsa, bool ownsAlgorithm)
			: base(ecdsa, ownsAlgorithm)
		{
			this.algorithmId = AsymmetricKeyAlgorithmId.ECDsa;
			this.key = ecdsa.Key;
			this.cngAlgorithm = key.Algorithm;
			ParseAlgorithm(cngAlgorithm.Algorithm, out algorithmName, out curveOid, out elementSize);
		}

		private wzkly(ECDiffieHellmanCng dh, bool ownsAlgorithm)
			: base(dh, ownsAlgorithm)
		{
			this.algorithmId = AsymmetricKeyAlgorithmId.ECDH;
			this.key = dh.Key;
			this.cngAlgorithm = key.Algorithm;
			ParseAlgorithm(cngAlgorithm.Algorithm, out algorithmName, out curveOid, out elementSize);
		}

		/// <summary>
		/// Throws CryptographicException when zzuds.qqqkt does not recognize the CNG algorithm
		/// name, so a wrapper is never built with unset name, OID or size.
		/// </summary>
		private static void ParseAlgorithm(string algorithm, out string name, out string oid,
		 out int size)
		{
			if (!zzuds.qqqkt(algorithm, out name, out var parsedId, out oid, out var otherSize, out size,
			 out var extra, out var hashAlgorithm))
			{
				throw new CryptographicException("Unsupported CNG key algorithm: " +
				 "'" + algorithm + "'" + ".");
			}
		}

		// -----

		public override AsymmetricKeyAlgorithmId rttby
		{
			get
			{
				return this.algorithmId;
			}
		}

		public override string gjjkq
		{
			get
			{
				return this.algorithmName;
			}
		}

		// -----

		public override bool boqqh(beyft parameters)
		{
			// For ECDSA only parameters whose gwreh equals mwxye.hbdci are accepted; other key
			// types defer to the base check.
			if (this.pupqp is ECDsa)
				return parameters.gwreh == mwxye.hbdci;
			return base.boqqh(parameters);
		}

		public override byte[] ldzlz(byte[] hash, beyft parameters)
		{
			// Signs the supplied hash as given, so the caller hashes the data first; a different
			// gwreh throws instead of falling back to the base.
			ECDsa ecdsa = this.pupqp as ECDsa;
			if (ecdsa != null)
			{
				if (parameters.gwreh != mwxye.hbdci)
					throw new CryptographicException("Padding scheme is not supported for this algorithm.");
				return ecdsa.SignHash(hash);
			}

			return base.ldzlz(hash, parameters);
		}

		public override bool vxril(byte[] hash, byte[] signature, beyft parameters)
		{
			// Verification follows the same gwreh rule as signing.
			ECDsa ecdsa = this.pupqp as ECDsa;
			if (ecdsa != null)
			{
				if (parameters.gwreh != mwxye.hbdci)
					throw new CryptographicException("Padding scheme is not supported for this algorithm.");
				return ecdsa.VerifyHash(hash, signature);
			}

			return base.vxril(hash, signature, parameters);
		}

		// -----

		public virtual KeyMaterialDeriver yvzxq(byte[] otherPublicKey)
		{
			// Only ECDH keys can derive; the peer key is imported into the same CNG provider as
			// this key, with its bytes laid out for this key's element size.
			ECDiffieHellmanCng dh = this.pupqp as ECDiffieHellmanCng;
			if (ReferenceEquals(null, dh))
				throw new CryptographicException("Not supported for this key algorithm.");
			CngKey otherKey = CngKey.Import(wrbws.crccm(otherPublicKey,
			 xgmua.opgbu, this.elementSize, false), CngKeyBlobFormat.EccPublicBlob,
			 this.key.Provider);
			// The deriver gets its own algorithm object over this key, so its parameter settings
			// and its disposal leave this wrapper's algorithm object untouched.
			return new EcdhKeyMaterialDeriver(new ECDiffieHellmanCng(this.key), otherKey);
		}

		// -----

		public override PublicKeyInfo bogqm()
		{
			CngKey cngKey = null;
			ECDsaCng ecdsa = this.pupqp as ECDsaCng;
			if (ecdsa != null)
				cngKey = ecdsa.Key;
			ECDiffieHellmanCng dh = this.pupqp as ECDiffieHellmanCng;
			if (dh != null)
				cngKey = dh.Key;

			if (cngKey != null)
			{
				// Exports the CNG public blob and converts it with wrbws.aervg; the curve OID goes
				// into the algorithm identifier as its parameter.
				byte[] publicKey = wrbws.aervg(cngKey.Export(CngKeyBlobFormat.EccPublicBlob), false);
				return new PublicKeyInfo(AlgorithmIdentifier.nhcjz((ObjectIdentifier)"1.2.840.10045.2.1",
				 (ObjectIdentifier)this.curveOid), publicKey);
			}
			return base.bogqm();
		}

		// -----

		public override PrivateKeyInfo keyow(bool exportable)
		{
			CngKey cngKey = this.key;
			if (!ReferenceEquals(cngKey, null))
			{
				// Keys without the plaintext export flag cannot be written as PKCS#8; keys made by
				// CreateKey always carry this flag.
				if ((cngKey.ExportPolicy & CngExportPolicies.AllowPlaintextExport) == 0)
				{
					throw new CryptographicException("Private key is not exportable" +
					 ".");
				}
				byte[] blob = cngKey.Export(CngKeyBlobFormat.Pkcs8PrivateBlob);
				PrivateKeyInfo privateKey = new PrivateKeyInfo();
				// Loads the exported PKCS#8 bytes, then tags the result with this wrapper's
				// algorithm id.
				privateKey.oysgv(blob, null);
				privateKey.lxrlb(new AsymmetricKeyAlgorithmId?(algorithmId));
				return privateKey;
			}

			return base.keyow(exportable);
		}

		// -----

		public override System.Security.Cryptography.CspParameters sptol()
		{
			CngKey cngKey = this.key;
			if (!ReferenceEquals(cngKey, null))
			{
				// An unnamed (ephemeral) key has no container, so null is returned; a named key is
				// described by its name, its provider and whether it lives in the machine store.
				if (cngKey.KeyName == null)
					return null;
				return new System.Security.Cryptography.CspParameters()
				{ KeyContainerName = cngKey.KeyName, ProviderName = cngKey.Provider.Provider,
					ProviderType = 0, KeyNumber = -1, Flags = cngKey.IsMachineKey ? CspProviderFlags
					.UseMachineKeyStore : CspProviderFlags.NoFlags };
			}

			return base.sptol();
		}

		// -----

		public static wzkly jssne(AsymmetricKeyAlgorithmId algorithmId, string curveOid)
		{
			string curveName;
			// Maps the curve OID to the CNG curve suffix; for example ECDH with 1.3.132.0.34
			// becomes ECDH_P384. An unknown curve returns null, while an unknown algorithm id
			// throws.
			switch (curveOid)
			{
				case "1.2.840.10045.3.1.7":
					curveName = "P256";
					break;
				case "1.3.132.0.34":
					curveName = "P384";
					break;
				case "1.3.132.0.35":
					curveName = "P521";
					break;
				default:
					return null;
			}

			switch (algorithmId)
			{
				case AsymmetricKeyAlgorithmId.ECDsa:
					return new wzkly(new ECDsaCng(CreateKey("ECDSA_" + curveName)), true);
				case AsymmetricKeyAlgorithmId.ECDH:
					return new wzkly(new ECDiffieHellmanCng(CreateKey("ECDH_" + curveName)), true);
				default:
					throw new CryptographicException("Unsupported key algorithm.");
			}
		}

		private static CngKey CreateKey(string algorithmName)
		{
			// Plaintext export is allowed so that keyow can later export the new key as PKCS#8;
			// the null name passed below makes the key ephemeral.
			CngKeyCreationParameters parameters = new CngKeyCreationParameters()
			{
				ExportPolicy = CngExportPolicies.AllowExport |
				 CngExportPolicies.AllowPlaintextExport
			};
			return CngKey.Create(new CngAlgorithm(algorithmName), null, parameters);
		}

		public static wzkly naeqk(AsymmetricKeyAlgorithmId algorithmId, PrivateKeyInfo privateKey)
		{
			// Returns null for algorithm ids other than ECDSA and ECDH.
			switch (algorithmId)
			{
				case AsymmetricKeyAlgorithmId.ECDsa:
					return new wzkly(new ECDsaCng(ImportPrivateKey(privateKey, xgmua.jmzct)), true);
				case AsymmetricKeyAlgorithmId.ECDH:
					return new wzkly(new ECDiffieHellmanCng(ImportPrivateKey(privateKey, xgmua.opgbu)), true);
				default:
					return null;
			}
		}

		public static wzkly kghid(AsymmetricKeyAlgorithmId algorithmId, int elementSize, PublicKeyInfo publicKey)
		{
			// elementSize comes from the caller and sets the layout of the public blob built from
			// publicKey.
			switch (algorithmId)
			{
				case AsymmetricKeyAlgorithmId.ECDsa:
					return new wzkly(new ECDsaCng(ImportPublicKey(publicKey, xgmua.jmzct, elementSize)), true);
				case AsymmetricKeyAlgorithmId.ECDH:
					return new wzkly(new ECDiffieHellmanCng(ImportPublicKey(publicKey, xgmua.opgbu,
					 elementSize)), true);
				default:
					return null;
			}
		}

		/// <summary>
		/// Helper method to import a raw private key into CngKey.
		/// </summary>
		private static CngKey ImportPrivateKey(PrivateKeyInfo privateKey, xgmua keyKind)
		{
			byte[] blob;
			using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
			{
				// Serializes to raw PKCS#8 in memory so that CNG can import the bytes as a
				// Pkcs8PrivateBlob.
				privateKey.Save(stream, null, PrivateKeyFormat.RawPkcs8);
				blob = stream.ToArray();
			}
			return CngKey.Import(blob, CngKeyBlobFormat.Pkcs8PrivateBlob);
		}

		/// <summary>
		/// Helper method to import a public key into CngKey.
		/// </summary>
		private static CngKey ImportPublicKey(PublicKeyInfo publicKey, xgmua keyKind, int elementSize)
		{
			// Converts the encoded public key to an ECC public blob using keyKind and elementSize,
			// then imports it without naming a provider.
			return CngKey.Import(wrbws.crccm(publicKey.ToBytes(), keyKind, elementSize, false),
			 CngKeyBlobFormat.EccPublicBlob);
		}

		// -----

		private class EcdhKeyMaterialDeriver : KeyMaterialDeriver
		{
			private readonly ECDiffieHellmanCng dh;
			private readonly CngKey otherPublicKey;

			public EcdhKeyMaterialDeriver(ECDiffieHellmanCng dh, CngKey otherPublicKey)
			{
				if (dh == null)
					throw new ArgumentNullException("dh");

				if (otherPublicKey == null)
					throw new ArgumentNullException("otherPublicKey");

				this.dh = dh;
				this.otherPublicKey = otherPublicKey;
			}

			public override byte[] DeriveKeyMaterial(KeyDerivationParameters parameters)
			{
				if (parameters == null)
					throw new ArgumentNullException("parameters");

				// set parameters
				dh.HashAlgorithm = parameters.HashAlgorithm != default(HashingAlgorithmId) ?
				 new CngAlgorithm(parameters.HashAlgorithm.ToString()) : null;
				dh.HmacKey = parameters.HmacKey;
				// The function name must be exactly HASH or HMAC, compared case-sensitively; any
				// other value throws after the hash and HMAC key have already been set on dh.
				if ("HASH" == parameters.KeyDerivationFunction)
					dh.KeyDerivationFunction = ECDiffieHellmanKeyDerivationFunction.Hash;
				else
				{
					if ("HMAC" == parameters.KeyDerivationFunction)
						dh.KeyDerivationFunction = ECDiffieHellmanKeyDerivationFunction
						 .Hmac;
					else
						throw new NotSupportedException("Key derivation function " + "not " +
						 "supported.");
				}
				// These settings stay on the shared dh after the call, so each derivation
				// overwrites the settings of the one before.
				dh.Label = parameters.uqmvk;
				dh.SecretAppend = parameters.SecretAppend;
				dh.SecretPrepend = parameters.SecretPrepend;

				// derive
				return dh.DeriveKeyMaterial(otherPublicKey);
			}

			/// <summary>
			/// Disposing the deriver also disposes dh and the imported peer key.
			/// </summary>
			internal override void curxy(bool disposing)
			{
				base.curxy(disposing);

				if (disposing)
				{
					dh.Dispose();
					otherPublicKey.Dispose();
				}
			}
		}

	}
}
