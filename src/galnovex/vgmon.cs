/*
 * Computes an HMAC over a transcript hash: the key is expanded from p1 with label azhqy.vvotb to
 * the hash length of p3, then used as the HMAC key.
 */
using Rebex.Net;
using Rebex.Security.Cryptography;

namespace galnovex
{
	internal static class vgmon
	{
		public static twqcv<byte> fruwi(vznxw p0, qebve p1, adims p2, HashingAlgorithmId p3)
		{
			qebve finishedKey = cbdtl.rnpsa(p1, azhqy.vvotb, new pekls((twqcv<byte>)fvbcx.awzez), (int)hzbcf.ifgmo(p3), p3);
			using (HashingAlgorithm hashingAlgorithm = p0.xoeij(p3))
			{
				hashingAlgorithm.KeyMode = HashingAlgorithmKeyMode.HMAC;
				twqcv<byte> bytes = finishedKey.vjogk;
				hashingAlgorithm.SetKey(bytes.ladlc());
				bytes = p2.qfpzs;
				return (twqcv<byte>)hashingAlgorithm.ComputeHash(bytes.ladlc());
			}
		}
	}
}
