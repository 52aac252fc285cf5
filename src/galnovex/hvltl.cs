/*
 * Computes and checks TLS 1.3 Finished verify data for both sides of the handshake. Each of the
 * four public methods first makes sure the instance is not disposed and then validates the key and
 * the transcript hash. The value is then computed through vgmon.fruwi with the stored hash service
 * provider. The compute methods return that value; the check methods compare it with the received
 * bytes through aqjgp.xcdlo.
 */
using System;

namespace galnovex
{
    internal class hvltl : zqplk, IDisposable, ddovx
    {
        private readonly vznxw hashServiceProvider;

        private bool disposed;

        public hvltl(vznxw hashServiceProvider)
        {
            if (hashServiceProvider == null)
            {
                throw new ArgumentNullException("hashServiceProvider");
            }
            this.hashServiceProvider = hashServiceProvider;
        }

        public twqcv<byte> voops(qebve baseKey, adims transcriptHash, Rebex.Security.Cryptography.HashingAlgorithmId hashAlgorithm)
        {
            rhyke();
            // The key must report katgb true and its vjogk must not report uvgli. The transcript
            // hash faces the same uvgli test on qfpzs.
            if (!baseKey.katgb || baseKey.vjogk.uvgli)
            {
                throw new ArgumentException("baseKey");
            }
            if (transcriptHash.qfpzs.uvgli)
            {
                throw new ArgumentException("transcriptHash");
            }
            return ComputeVerifyData(baseKey, transcriptHash, hashAlgorithm);
        }

        public bool lbbel(qebve clientHandshakeTrafficSecret, adims transcriptHash, twqcv<byte> clientVerifyData, Rebex.Security.Cryptography.HashingAlgorithmId hashAlgorithm)
        {
            rhyke();
            if (!clientHandshakeTrafficSecret.katgb || clientHandshakeTrafficSecret.vjogk.uvgli)
            {
                throw new ArgumentException("clientHandshakeTrafficSecret");
            }
            if (transcriptHash.qfpzs.uvgli)
            {
                throw new ArgumentException("transcriptHash");
            }
            if (clientVerifyData.uvgli)
            {
                throw new ArgumentException("clientVerifyData");
            }
            var computedVerifyData = ComputeVerifyData(clientHandshakeTrafficSecret, transcriptHash, hashAlgorithm);
            // Compares computedVerifyData.Length bytes from offset 0 of both arrays, so the length
            // of the computed value decides how many received bytes are checked.
            return aqjgp.xcdlo(computedVerifyData.ladlc(), 0, clientVerifyData.ladlc(), 0, computedVerifyData.Length);
        }

        /// <summary>
        /// Performs the same checks and computation as voops.
        /// </summary>
        public twqcv<byte> qdrke(qebve baseKey, adims transcriptHash, Rebex.Security.Cryptography.HashingAlgorithmId hashAlgorithm)
        {
            rhyke();
            if (!baseKey.katgb || baseKey.vjogk.uvgli)
            {
                throw new ArgumentException("baseKey");
            }
            if (transcriptHash.qfpzs.uvgli)
            {
                throw new ArgumentException("transcriptHash");
            }
            return ComputeVerifyData(baseKey, transcriptHash, hashAlgorithm);
        }

        public bool kgovg(qebve baseKey, adims transcriptHash, twqcv<byte> serverVerifyData, Rebex.Security.Cryptography.HashingAlgorithmId hashAlgorithm)
        {
            rhyke();
            if (!baseKey.katgb || baseKey.vjogk.uvgli)
            {
                throw new ArgumentException("baseKey");
            }
            if (transcriptHash.qfpzs.uvgli)
            {
                throw new ArgumentException("transcriptHash");
            }
            if (serverVerifyData.uvgli)
            {
                throw new ArgumentException("serverVerifyData");
            }
            var computedVerifyData = ComputeVerifyData(baseKey, transcriptHash, hashAlgorithm);
            return aqjgp.xcdlo(computedVerifyData.ladlc(), 0, serverVerifyData.ladlc(), 0, computedVerifyData.Length);
        }

        /// <summary>
        /// Only sets the flag. The hash service provider is not disposed here, and later calls fail
        /// through rhyke.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                disposed = true;
            }
        }

        protected virtual void rhyke()
        {
            if (disposed)
            {
                mvphh.vatvz(GetType());
            }
        }

        protected void tmwoi(bool disposing)
        {
        }

        /// <summary>
        /// The one place where verify data is derived; all four public methods use it, so equal
        /// inputs give equal values.
        /// </summary>
        private twqcv<byte> ComputeVerifyData(qebve baseKey, adims transcriptHash, Rebex.Security.Cryptography.HashingAlgorithmId hashAlgorithm)
        {
            return vgmon.fruwi(hashServiceProvider, baseKey, transcriptHash, hashAlgorithm);
        }
    }
}
