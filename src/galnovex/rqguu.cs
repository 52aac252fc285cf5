using System;
using System.Security;
using System.Security.Cryptography;
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	internal class rqguu : pfxqi, hugxa, qukkg
	{
		private readonly orcbc complexName;

		[twiit]
		private ikgbo options;

		public rqguu(orcbc name, ikgbo keyOptions)
		{
			if (name == null)
			{
				throw new ArgumentNullException("complexName");
			}
			options = keyOptions;
			complexName = name;
		}

		public PrivateKeyInfo igbnd(byte[] keyBlob)
		{
			if (keyBlob == null)
			{
				throw new ArgumentNullException("keyBlob");
			}
			AsymmetricKeyAlgorithmId algorithm = complexName.kltmk;
			// Only ECDsa and ECDH are accepted for private import; public import does not make
			// this check.
			if (algorithm != AsymmetricKeyAlgorithmId.ECDsa && algorithm != AsymmetricKeyAlgorithmId.ECDH)
			{
				throw new CryptographicException("Unexpected key type.");
			}
			AlgorithmIdentifier algorithmIdentifier = zzuds.obplx(complexName.fxmae);
			// For this OID the blob yields both halves. For other curves only the private value is
			// read, and the public part is left null.
			if (algorithmIdentifier.Oid.Value == "1.3.101.110")
			{
				wrbws.nnnjs(keyBlob, out var privateKey, out var publicKey);
				return new PrivateKeyInfo(algorithmIdentifier, privateKey, publicKey, algorithm);
			}
			byte[] privateValue = wrbws.oydjp(keyBlob);
			// The raw private value goes through sugic.banva together with fxmae before it is
			// placed in the PrivateKeyInfo.
			privateValue = sugic.banva(privateValue, complexName.fxmae);
			return new PrivateKeyInfo(algorithmIdentifier, privateValue, null, algorithm);
		}

		public byte[] ioshh(PrivateKeyInfo privateKeyInfo)
		{
			if (privateKeyInfo == null)
			{
				throw new ArgumentNullException("privateKeyInfo");
			}
			byte[] privateKey = privateKeyInfo.gmdjh();
			// Private export looks up the curve with nrvyk, while public export uses blnfd.
			xgmua curve = wrbws.nrvyk(complexName.akpxv);
			int flags = options.oxjvu;
			if (privateKeyInfo.KeyAlgorithm.Oid.Value == "1.3.101.110")
			{
				byte[] publicKey = privateKeyInfo.kqkqa();
				return wrbws.ixiph(privateKey, publicKey, curve, flags);
			}
			return wrbws.znxls(privateKey, curve, flags);
		}

		public PublicKeyInfo szmed(byte[] keyBlob)
		{
			if (keyBlob == null)
			{
				throw new ArgumentNullException("keyBlob");
			}
			AlgorithmIdentifier algorithmIdentifier = zzuds.obplx(complexName.fxmae);
			bool isX25519 = algorithmIdentifier.Oid.Value == "1.3.101.110";
			byte[] publicKey = wrbws.aervg(keyBlob, isX25519);
			return new PublicKeyInfo(algorithmIdentifier, publicKey);
		}

		public byte[] wcuao(PublicKeyInfo publicKeyInfo)
		{
			if (publicKeyInfo == null)
			{
				throw new ArgumentNullException("publicKeyInfo");
			}
			bool isX25519 = publicKeyInfo.KeyAlgorithm.Oid.Value == "1.3.101.110";
			xgmua curve = wrbws.blnfd(complexName.akpxv);
			// The whole encoded PublicKeyInfo from ToBytes is passed on, not just the key bits.
			return wrbws.crccm(publicKeyInfo.ToBytes(), curve, options.oxjvu, isX25519);
		}
	}
}
