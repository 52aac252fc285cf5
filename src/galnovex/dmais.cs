/*
 * Base for disposable private keys: subclasses provide export, decryption and signing through the
 * abstract members and release resources in jscrn. Dispose and the finalizer both route through
 * the private Dispose, so jscrn runs at most once, with disposing true only from an explicit
 * Dispose call. Subclasses call veqpy before using the key to fail after disposal.
 */
using System;
using System.Security.Cryptography;
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
    internal abstract class dmais : IDisposable
    {
        ~dmais()
        {
            Dispose(false);
        }

        /// <summary>
        /// Implements the <see cref="IDisposable"/> pattern.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed because jscrn has already run.
            GC.SuppressFinalize(this);
        }

        public abstract PrivateKeyInfo keyow(bool flag);

        public abstract CspParameters sptol();

        public abstract bool boqqh(beyft data);

        public abstract byte[] ldzlz(byte[] input, beyft parameters);

        public abstract bool fmoiv(kicip parameters);

        public abstract byte[] wvizg(byte[] input, kicip parameters);

        /// <summary>
        /// Handles object destruction. For internal use only.
        /// </summary>
        protected abstract void jscrn(bool disposing);

        /// <summary>
        /// Verifies that object is still alive.
        /// </summary>
        protected void veqpy()
        {
            if(disposed)
            {
                throw new CryptographicException("Key has been disposed.");
            }
        }

        /// <summary>
        /// Disposal logic.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // The flag is set only after jscrn returns, so if jscrn throws, a later Dispose
            // retries it.
            if(!disposed)
            {
                jscrn(disposing);
                disposed = true;
            }
        }

        /// <summary>
        /// Set once cleanup has run; veqpy throws after that point.
        /// </summary>
        private bool disposed;
    }
}
