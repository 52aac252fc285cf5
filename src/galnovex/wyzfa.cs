/*
 * Supplies hash objects for TLS 1.3 cipher suites and for plain hashing algorithm ids. The
 * constructor fills two tables keyed by the same five suites. One maps each suite to a factory
 * that builds a fresh hapbt over a new HashingAlgorithm. The other maps each suite to the bare
 * algorithm id: SHA384 for TLS_AES_256_GCM_SHA384 and SHA256 for the rest. Every public method
 * except Dispose first runs ikohm, which calls mvphh.vatvz once the object is disposed.
 */
using System;
using System.Collections.Generic;
using Rebex.Net.Tls13;
using Rebex.Security.Cryptography;

namespace galnovex
{
    internal class wyzfa : vznxw, IDisposable
    {
        private const string UnsupportedCipherSuiteMessage = "Could not create Hash service. Unsupported cipher suite {0}.";

        private readonly Dictionary<StandardCipherSuite, Func<prtjh>> hashServiceFactories;

        private readonly Dictionary<StandardCipherSuite, HashingAlgorithmId> hashAlgorithmIds;

        private bool disposed;

        public wyzfa()
        {
            // Each factory creates new objects on every call, so callers do not share hash state.
            hashServiceFactories = new Dictionary<StandardCipherSuite, Func<prtjh>>
            {
                { StandardCipherSuite.TLS_AES_128_GCM_SHA256, () => CreateHashService(HashingAlgorithmId.SHA256) },
                { StandardCipherSuite.TLS_AES_128_CCM_8_SHA256, () => CreateHashService(HashingAlgorithmId.SHA256) },
                { StandardCipherSuite.TLS_AES_128_CCM_SHA256, () => CreateHashService(HashingAlgorithmId.SHA256) },
                { StandardCipherSuite.TLS_AES_256_GCM_SHA384, () => CreateHashService(HashingAlgorithmId.SHA384) },
                { StandardCipherSuite.TLS_CHACHA20_POLY1305_SHA256, () => CreateHashService(HashingAlgorithmId.SHA256) }
            };
            // This table must list the same suites as the factory table. yunge checks only the
            // factory table, so a suite added there alone would pass yunge and then throw
            // KeyNotFoundException in ffgxl.
            hashAlgorithmIds = new Dictionary<StandardCipherSuite, HashingAlgorithmId>
            {
                {
                    StandardCipherSuite.TLS_AES_128_GCM_SHA256,
                    HashingAlgorithmId.SHA256
                },
                {
                    StandardCipherSuite.TLS_AES_128_CCM_SHA256,
                    HashingAlgorithmId.SHA256
                },
                {
                    StandardCipherSuite.TLS_AES_128_CCM_8_SHA256,
                    HashingAlgorithmId.SHA256
                },
                {
                    StandardCipherSuite.TLS_AES_256_GCM_SHA384,
                    HashingAlgorithmId.SHA384
                },
                {
                    StandardCipherSuite.TLS_CHACHA20_POLY1305_SHA256,
                    HashingAlgorithmId.SHA256
                }
            };
            disposed = false;
        }

        public prtjh obmgb(StandardCipherSuite cipherSuite)
        {
            ikohm();
            if (!hashServiceFactories.TryGetValue(cipherSuite, out var value))
            {
                // An unlisted suite is reported as a Tls13Exception that names the suite.
                throw new Tls13Exception(vsbil.yaxws(UnsupportedCipherSuiteMessage, cipherSuite));
            }
            return value();
        }

        public prtjh skmjx(HashingAlgorithmId algorithmId)
        {
            ikohm();
            // Unlike obmgb, this accepts any id without consulting the tables.
            return new hapbt(algorithmId, new HashingAlgorithm(algorithmId));
        }

        public bool yunge(StandardCipherSuite cipherSuite)
        {
            ikohm();
            return hashServiceFactories.ContainsKey(cipherSuite);
        }

        public HashingAlgorithm xoeij(HashingAlgorithmId algorithmId)
        {
            ikohm();
            return CreateHashingAlgorithm(algorithmId);
        }

        public HashingAlgorithmId ffgxl(StandardCipherSuite cipherSuite)
        {
            ikohm();
            // Uses the dictionary indexer, so an unlisted suite throws KeyNotFoundException rather
            // than the Tls13Exception that obmgb raises.
            return hashAlgorithmIds[cipherSuite];
        }

        public void Dispose()
        {
            if (!disposed)
            {
                vpmoz(true);
                disposed = true;
            }
        }

        protected void vpmoz(bool disposing)
        {
            if (disposing)
            {
                // Only the factory table is cleared; the id table is left as it is.
                hashServiceFactories.Clear();
            }
        }

        protected virtual void ikohm()
        {
            if (disposed)
            {
                mvphh.vatvz(GetType());
            }
        }

        private static prtjh CreateHashService(HashingAlgorithmId algorithmId)
        {
            HashingAlgorithm hashingAlgorithm = CreateHashingAlgorithm(algorithmId);
            return new hapbt(algorithmId, hashingAlgorithm);
        }

        /// <summary>
        /// Used both by xoeij and by the suite factories through CreateHashService.
        /// </summary>
        private static HashingAlgorithm CreateHashingAlgorithm(HashingAlgorithmId algorithmId)
        {
            return new HashingAlgorithm(algorithmId);
        }
    }
}
