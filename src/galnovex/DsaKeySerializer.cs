/*
 * Converts DSA keys between an SSH field stream and PrivateKeyInfo, reading or writing P, Q, G, Y
 * and X in that fixed order.
 */
using System.Security.Cryptography;

using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	// DSA (both public and private keys).
	class DsaKeySerializer : uidmf
	{
		public PrivateKeyInfo dydhe(ddacc k, string algorithm)
		{
			// Initializers run top to bottom, so each kwvsu call takes the next field; reordering
			// these lines would break the mapping.
			var kp = new DSAParameters
			{
				P = k.kwvsu(), // P
				Q = k.kwvsu(), // Q
				G = k.kwvsu(), // G
				Y = k.kwvsu(), // Y
				X = k.kwvsu(), // X
			};

			return new PrivateKeyInfo(kp);
		}

		public hhxug liwzf(PrivateKeyInfo key)
		{
			var dsaParams = key.GetDSAParameters();

			var @private = new ddacc();
			@private.wdwgf(dsaParams.P);
			@private.wdwgf(dsaParams.Q);
			@private.wdwgf(dsaParams.G);
			@private.wdwgf(dsaParams.Y);
			@private.wdwgf(dsaParams.X);

			// The public blob adds the ssh-dss name and leaves out X.
			var @public = new ddacc();
			@public.pxmtn("ssh-dss");
			@public.wdwgf(dsaParams.P);
			@public.wdwgf(dsaParams.Q);
			@public.wdwgf(dsaParams.G);
			@public.wdwgf(dsaParams.Y);

			return new hhxug(@public.yaxan(), @private.yaxan());
		}
	}
}
