/*
 * Hands out random bytes from a shared 1024-byte cache that is refilled from one generator only
 * when it is used up, and compares and measures byte arrays. All callers share the static cache
 * and its Available counter, so every use of them goes through the generator's lock.
 */
using System;
using System.Security.Cryptography;
using Rebex.IO;
using Rebex.Net;
using Rebex.Security.Cryptography;

namespace galnovex {
    internal static class CryptoUtilities {
        const int
RandomCacheSize=1024;
        public static void GetRandomBytes(byte[] buffer, int offset, int count) {
            lock (RandomCache.Generator) {
                // A request larger than what is cached is served in pieces: with 100 bytes left
                // and 1500 requested, 100 come from the cache tail, then 1024 after one refill,
                // then 376 after another.
                while (count > 0) {
                    if (RandomCache.Available == 0) {
                        RandomCache.Generator.GetBytes (RandomCache.Cache);
                        RandomCache.Available = RandomCacheSize;
                    }

                    int
                    chunk = count;

                    if (chunk > RandomCache.Available)
                        chunk = RandomCache.Available;

                    // Unused bytes always sit at the end of the cache, so the read position is the
                    // cache size minus Available.
                    Array.Copy (RandomCache.Cache, RandomCacheSize - RandomCache.Available, buffer, offset, chunk);
                    count -= chunk;
                    offset += chunk;
                    RandomCache.Available -= chunk;
                }
            }
        }

        /// <summary>
        /// Counts only leading zero bytes: {0, 0, 5, 0} gives 2, an all-zero array gives 0, and so
        /// does null.
        /// </summary>
        public static int GetLengthWithoutLeadingZeros(byte[] data) {
            if (data == null)
                return 0;

            int num = data.Length;

            for (int i = 0; i < data.Length; i++) {
                if (data [i] != 0)
                    break;

                num--;
            }

            return num;
        }

        public static bool AreEqual(byte[] first, byte[] second) {
            // Two null arrays count as unequal, just like a null and a non-null array.
            if (first == null || second == null)
                return false;

            if (first.Length != second.Length)
                return false;

            for (int i = 0; i < first.Length; i++) {
                if (first [i] != second [i])
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Available starts at 0, so the first request always fills the cache before copying.
        /// </summary>
        static class RandomCache {
            public static RandomNumberGenerator Generator =
                    CryptoHelper.CreateRandomNumberGenerator ();

            public static byte[]
Cache=new byte[RandomCacheSize];
            public static int
Available = 0;
        }
    }
}
