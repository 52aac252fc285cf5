using System;
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	// Ed25519
	class EdDsaKeySerializer : uidmf
	{
		public const int PublicKeyLength = 32;
		public const int PrivateKeyLength = 64;


		public PrivateKeyInfo dydhe(ddacc k, string algorithm)
		{
			// The 32-byte public field is only length-checked and discarded; only the 64-byte
			// private field is passed on.
			if (k.kwvsu().Length != PublicKeyLength)
				throw new ArgumentException();

			var privateKey = k.kwvsu(); // 64 bytes: 32 private, 32 public
			if (privateKey.Length != PrivateKeyLength)
				throw new ArgumentException();

			var algoId = new AlgorithmIdentifier((ObjectIdentifier)"1.3.101.112");
			return new PrivateKeyInfo(algoId, privateKey, null, AsymmetricKeyAlgorithmId.EdDsa);
		}

		public hhxug liwzf(PrivateKeyInfo key)
		{
			var publicKey = key.GetPublicKey().ToBytes();

			var @public = new ddacc();
			@public.ggrdy(publicKey);
			@public.ggrdy(key.gmdjh());

			var @private = new ddacc();
			@private.pxmtn("ssh-ed25519");
			@private.ggrdy(publicKey);

			// The first blob holds ssh-ed25519 and the public key; the second holds the public key
			// and the bytes from gmdjh.
			return new hhxug(@private.yaxan(), @public.yaxan());
		}
	}
}
