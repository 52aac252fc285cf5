/*
 * Converts ECDSA keys between an SSH field stream and PrivateKeyInfo, mapping the algorithm name
 * to a curve OID through zzuds.
 */
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
	// ECDsa (both public and private keys).
	class ECDsaKeySerializer : uidmf
	{
		public PrivateKeyInfo dydhe(ddacc k, string algorithm)
		{
			// Fields are read in order: after mgylp, the public point comes before the private
			// value.
			k.mgylp();
			var publicKey = k.kwvsu();
			var privateKey = k.kwvsu();
			var curveOid = zzuds.kkggs(algorithm);

			return new PrivateKeyInfo(new sugic(privateKey, publicKey, (ObjectIdentifier)curveOid), AsymmetricKeyAlgorithmId.ECDsa);
		}

		public hhxug liwzf(PrivateKeyInfo key)
		{
			var publicKey = key.GetPublicKey().ToBytes();

			var @public = new ddacc();
			var keyAlgo = zzuds.dhakx(key.KeyAlgorithm);
			@public.pxmtn(keyAlgo);
			@public.ggrdy(publicKey); // Q


			var param = key.gmdjh();
			var paraExporter = new sugic();
			kpdfr.euagg(paraExporter, param);

			@public.wdwgf(paraExporter.tehek.ptqmn);

			var @private = new ddacc();
			@private.pxmtn(key.tklfi);
			@private.pxmtn(keyAlgo);
			@private.ggrdy(publicKey); // Q

			// The first blob carries tklfi, the algorithm name and the point; the second carries
			// the name, the point and a curve field taken from sugic.
			return new hhxug(@private.yaxan(), @public.yaxan());
		}
	}
}
