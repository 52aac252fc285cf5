/*
 * Holds five secrets for a key schedule and refuses access to them once disposed. Only the first
 * two are validated: the base secret must report ljveb and the client secret kvssf. The other
 * three are stored as given. jflez disposes this object when it releases its own resources.
 */
using Rebex.Net.Tls13.CryptoServices.KeySchedule;
using System;

namespace galnovex
{
    internal sealed class udiqn : IDisposable
    {
        private rmvlw fourthSecret;

        private uohtg fifthSecret;

        private bool disposed;

        private ptioq baseSecret;

        private yrcib clientSecret;

        private lackc thirdSecret;

        public udiqn(ptioq baseSecret, yrcib clientSecret, lackc thirdSecret, rmvlw fourthSecret, uohtg fifthSecret)
        {
            if (!baseSecret.ljveb)
            {
                throw new ArgumentException("baseSecret");
            }
            if (!clientSecret.kvssf)
            {
                throw new ArgumentException("clientSecret");
            }
            this.baseSecret = baseSecret;
            this.clientSecret = clientSecret;
            this.thirdSecret = thirdSecret;
            this.fourthSecret = fourthSecret;
            this.fifthSecret = fifthSecret;
        }

        public ptioq epaub
        {
            get
            {
                ThrowIfDisposed();
                return baseSecret;
            }
        }

        public yrcib fxoam
        {
            get
            {
                ThrowIfDisposed();
                return clientSecret;
            }
        }

        public lackc avqzc
        {
            get
            {
                ThrowIfDisposed();
                return thirdSecret;
            }
        }

        public rmvlw jnddo
        {
            get
            {
                ThrowIfDisposed();
                return fourthSecret;
            }
        }

        public uohtg qhnjv
        {
            get
            {
                ThrowIfDisposed();
                return fifthSecret;
            }
        }

        /// <summary>
        /// Resets every field to its default value and marks the object disposed; it does not call
        /// Dispose on the secrets themselves. A second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                baseSecret = default(ptioq);
                clientSecret = default(yrcib);
                thirdSecret = default(lackc);
                fourthSecret = default(rmvlw);
                fifthSecret = default(uohtg);
                disposed = true;
            }
        }

        /// <summary>
        /// Every getter calls this, so reading a secret after Dispose goes to mvphh.vatvz and does
        /// not return the reset default.
        /// </summary>
        private void ThrowIfDisposed()
        {
            if (disposed)
            {
                mvphh.vatvz(GetType());
            }
        }
    }
}
