/*
 * Derives shared key material from an owned AsymmetricKeyAlgorithm and a peer's public key. xmicx
 * picks the route by algorithm. For DiffieHellman keys it computes the raw secret, resizes it to
 * the group's prime length and feeds it to vxlma.kxaqp with the parameters' HMAC key and hash.
 * Every other algorithm uses the library's KeyMaterialDeriver. The stored group is used only on
 * the DiffieHellman route, to look its parameters up in mddge.
 */
using System;
using Rebex.Security.Cryptography;

namespace galnovex
{
    internal class sxsgt : cgpyr, IDisposable
    {
        private readonly AsymmetricKeyAlgorithm keyAlgorithm;

        private readonly Rebex.Net.NamedGroup namedGroup;

        private bool disposed;

        public AsymmetricKeyAlgorithm rzqxq
        {
            get
            {
                ThrowIfDisposed();
                return keyAlgorithm;
            }
        }

        public sxsgt(AsymmetricKeyAlgorithm asymmetricKeyAlgorithm, Rebex.Net.NamedGroup group)
        {
            if (asymmetricKeyAlgorithm == null)
            {
                throw new ArgumentNullException("asymmetricKeyAlgorithm");
            }
            // The instance takes ownership of this algorithm, and Dispose disposes it.
            keyAlgorithm = asymmetricKeyAlgorithm;
            namedGroup = group;
            disposed = false;
        }

        public qebve xmicx(twqcv<byte> otherPublicKey, KeyDerivationParameters parameters)
        {
            ThrowIfDisposed();
            if (rzqxq.Algorithm != AsymmetricKeyAlgorithmId.DiffieHellman)
            {
                return DeriveWithKeyMaterialDeriver(otherPublicKey, parameters);
            }
            return DeriveDiffieHellman(otherPublicKey, parameters);
        }

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }
            // rzqxq's disposal guard passes here because the flag is still false, and the
            // constructor has already refused null.
            if (rzqxq != null)
            {
                rzqxq.Dispose();
            }
            disposed = true;
        }

        private qebve DeriveWithKeyMaterialDeriver(twqcv<byte> otherPublicKey, KeyDerivationParameters parameters)
        {
            // The using block disposes the deriver after use, even if derivation throws.
            using (KeyMaterialDeriver keyMaterialDeriver = rzqxq.GetKeyMaterialDeriver(otherPublicKey.ladlc()))
            {
                return new qebve(keyMaterialDeriver.DeriveKeyMaterial(parameters));
            }
        }

        private qebve DeriveDiffieHellman(twqcv<byte> otherPublicKey, KeyDerivationParameters parameters)
        {
            DiffieHellmanParameters diffieHellmanParameters = mddge.wqeyq(namedGroup);
            byte[] array = rzqxq.ggmpp(otherPublicKey.ladlc());
            // aqjgp.kabbo receives the raw secret and the prime's byte length; for example, a
            // 2048-bit P gives 256.
            array = aqjgp.kabbo(array, diffieHellmanParameters.P.Length);
            // The parameters' hash algorithm is passed to hzbcf.ifgmo, and the result goes to
            // vxlma.kxaqp alongside that same hash algorithm.
            return new qebve(vxlma.kxaqp(parameters.HmacKey, new dxlvx(array), hzbcf.ifgmo(parameters.HashAlgorithm), parameters.HashAlgorithm));
        }

        private void ThrowIfDisposed()
        {
            if (disposed)
            {
                mvphh.vatvz(GetType());
            }
        }
    }
}
