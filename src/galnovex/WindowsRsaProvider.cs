/*
 * Create is the only way to get an instance, since the constructor is private, so every provider
 * has passed the RSA and key-size checks; ImportPublicKey still checks each key's own algorithm
 * before handing it to jkdoy.gajwg.
 */
using System;
using System.Security.Cryptography;

using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	[cnxqt("windows")]
	internal class WindowsRsaProvider : pdxpu
	{
		private WindowsRsaProvider()
		{
		}

		public static pdxpu Create(string algorithmOid)
		{
			if (!zzuds.mkurf(algorithmOid, out AsymmetricKeyAlgorithmId id, out int keySize))
			{
				return null;
			}

			if (id != AsymmetricKeyAlgorithmId.RSA)
			{
				return null;
			}

			// Masking with 0x3f keeps the low six bits, so 2048 gives 0 and passes, while 1000
			// gives 40 and is rejected.
			if ((keySize & 0x3f) != 0 || keySize < 512 || keySize > 4096)
			{
				return null;
			}

			return new WindowsRsaProvider();
		}

		public sippy ImportPublicKey(PublicKeyInfo publicKey)
		{
			if (publicKey == null)
			{
				throw new ArgumentNullException(nameof(publicKey));
			}

			if (publicKey.KeyAlgorithm.cpjbk() != AsymmetricKeyAlgorithmId.RSA)
			{
				throw new CryptographicException("Unsupported key algorithm.");
			}

			return jkdoy.gajwg(publicKey);
		}
	}
}
