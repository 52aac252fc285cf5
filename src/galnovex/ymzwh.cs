/*
 * Bundles a jkfqw key pair with the named group it was generated for, as oyzyg.gtbpd returns it.
 * laxjt and vvgfm refuse access after Dispose through nqspp. The three shortcut properties go
 * straight to the key pair and rely on its own checks: the public and private key accessors have
 * one, but the algorithm id does not.
 */
using System;
using Rebex.Security.Cryptography;

namespace galnovex
{
    internal class ymzwh : IDisposable
    {
        private readonly jkfqw keyPair;

        private readonly Rebex.Net.NamedGroup namedGroup;

        private bool disposed;

        public jkfqw laxjt
        {
            get
            {
                nqspp();
                return keyPair;
            }
        }

        public Rebex.Net.NamedGroup vvgfm
        {
            get
            {
                nqspp();
                return namedGroup;
            }
        }

        public AsymmetricKeyAlgorithmId cifqu
        {
            get
            {
                return keyPair.vobkr;
            }
        }

        public rhmoy<AsymmetricKeyAlgorithm> ifith
        {
            get
            {
                return keyPair.thito;
            }
        }

        public twqcv<byte> lzanu
        {
            get
            {
                return keyPair.lnajr;
            }
        }

        public ymzwh(jkfqw pair, Rebex.Net.NamedGroup group)
        {
            keyPair = pair;
            namedGroup = group;
            disposed = false;
        }

        protected virtual void thbmg(bool disposing)
        {
            if (disposing)
            {
                // Goes through laxjt while the flag is still false, so the guard passes. The key
                // pair, and with it any private key it holds, is disposed together with this
                // object.
                laxjt.Dispose();
            }
        }

        public void Dispose()
        {
            if (!disposed)
            {
                thbmg(true);
                disposed = true;
            }
        }

        protected virtual void nqspp()
        {
            if (disposed)
            {
                mvphh.vatvz(typeof(ymzwh));
            }
        }
    }
}
