/*
 * Owns a generated key pair for one algorithm: a private-key holder wrapped in rhmoy, plus the
 * encoded public key bytes. Both key accessors run the bmchw guard, so they refuse to work after
 * Dispose. The algorithm id stays readable. Disposal hands the private-key holder two callbacks,
 * one of which disposes the contained algorithm.
 */
using System;
using Rebex.Security.Cryptography;

namespace galnovex
{
    internal class jkfqw : IDisposable
    {
        [twiit]
        private rhmoy<AsymmetricKeyAlgorithm> privateKey;

        private readonly AsymmetricKeyAlgorithmId algorithmId;

        [twiit]
        private twqcv<byte> publicKeyBytes;

        private bool disposed;

        public AsymmetricKeyAlgorithmId vobkr
        {
            get
            {
                return algorithmId;
            }
        }

        public rhmoy<AsymmetricKeyAlgorithm> thito
        {
            get
            {
                bmchw();
                return privateKey;
            }
        }

        public twqcv<byte> lnajr
        {
            get
            {
                bmchw();
                return publicKeyBytes;
            }
        }

        public jkfqw(AsymmetricKeyAlgorithmId algorithm, rhmoy<AsymmetricKeyAlgorithm> key, twqcv<byte> publicKey)
        {
            // Public key bytes whose uvgli is set are refused; the private-key argument is stored
            // without any check.
            if (publicKey.uvgli)
            {
                throw new ArgumentNullException("publicKey");
            }
            algorithmId = algorithm;
            privateKey = key;
            publicKeyBytes = publicKey;
            disposed = false;
        }

        protected virtual void qctcv(bool disposing)
        {
            if (disposing)
            {
                // Reads the key through thito while disposed is still false, so the guard passes;
                // Dispose sets the flag only after this method returns.
                rhmoy<AsymmetricKeyAlgorithm> key = thito;
                // psjtc receives two callbacks: the first disposes the wrapped
                // AsymmetricKeyAlgorithm, and the second does nothing.
                key.psjtc(delegate (AsymmetricKeyAlgorithm algorithm)
                {
                    algorithm.Dispose();
                }, delegate
                {
                });
            }
        }

        public void Dispose()
        {
            // Repeated calls are no-ops.
            if (!disposed)
            {
                qctcv(true);
                disposed = true;
            }
        }

        protected virtual void bmchw()
        {
            if (disposed)
            {
                mvphh.vatvz(typeof(jkfqw));
            }
        }
    }
}
