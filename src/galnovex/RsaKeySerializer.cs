/*
 * Converts RSA keys between an SSH field stream and PrivateKeyInfo, reading N, E, D, IQMP, P and Q
 * in that fixed order.
 */
using System.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	// RSA (both public and private keys).
	class RsaKeySerializer : uidmf
	{
		public PrivateKeyInfo dydhe(ddacc k, string algorithm)
		{
			// DP and DQ are not read from the stream, so they stay unset in these parameters.
			var kp = new RSAParameters
			{
				Modulus = k.kipwq(), // N
				Exponent = k.kipwq(), // E

				D = k.kipwq(), // D
				InverseQ = k.kipwq(), // IQMP
				P = k.kipwq(), // P
				Q = k.kipwq(), // Q
			};

			return new PrivateKeyInfo(kp);
		}

		public hhxug liwzf(PrivateKeyInfo key)
		{
			var rsa = key.GetRSAParameters();

			var @private = new ddacc();
			@private.wdwgf(rsa.Modulus);
			@private.wdwgf(rsa.Exponent);
			@private.wdwgf(rsa.D);
			@private.wdwgf(rsa.InverseQ);
			@private.wdwgf(rsa.P);
			@private.wdwgf(rsa.Q);

			var @public = new ddacc();
			@public.pxmtn(key.tklfi);
			// Public fields go exponent first, then modulus, after the tklfi name.
			@public.wdwgf(rsa.Exponent);
			@public.wdwgf(rsa.Modulus);

			return new hhxug(@public.yaxan(), @private.yaxan());
		}
	}
}
