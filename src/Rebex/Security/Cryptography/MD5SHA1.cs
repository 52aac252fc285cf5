/*
 * Feeds every input byte to an MD5 hasher and a SHA-1 hasher side by side and joins their digests
 * into one 36-byte result, with MD5 first. HashCore forwards each chunk to both hashers, HashFinal
 * closes both and copies out their digests, and Initialize resets both for the next computation.
 * The inner hashers are also exposed through properties, so data pushed straight into one of them
 * reaches only that half of the combined hash.
 */
using System;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography
{
    /// <summary>
    /// Performs the combination of MD5 and SHA-1 hashes on the input.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The hash of input is returned in a 36 bytes long array where the first 16 bytes
    /// are the MD5 hash and the rest is the SHA-1 hash.
    /// </para>
    /// </remarks>
    internal class MD5SHA1 : HashAlgorithm
    {
        // MD5 hasher
        private HashAlgorithm hasherMD5;

        // SHA1 hasher
        private HashAlgorithm hasherSHA1;

        /// <summary>
        /// Initializes a new instance of the <see cref="MD5SHA1"/> class.
        /// </summary>
        public MD5SHA1()
        {
            // 288 bits is 36 bytes: 16 from MD5 plus 20 from SHA-1.
            HashSizeValue = 288;
            hasherMD5 = HashingAlgorithm.Create(HashingAlgorithmId.MD5, true);
            hasherSHA1 = HashingAlgorithm.Create(HashingAlgorithmId.SHA1, false);
        }

        /// <summary>
        /// Returns a new instance of <see cref="MD5SHA1"/>.
        /// </summary>
        /// <returns>A new instance of the <see cref="MD5SHA1"/> class.</returns>
        public static new MD5SHA1 Create()
        {
            return new MD5SHA1();
        }

        /// <summary>
        /// Initializes an implementation of <see cref="MD5SHA1"/>.
        /// </summary>
        public override void Initialize()
        {
            hasherMD5.Initialize();
            hasherSHA1.Initialize();
        }

        /// <summary>
        /// Computes the hash value for the specified region of the input byte array.
        /// </summary>
        /// <param name="ibStart">The offset into the byte array from which to begin using data.</param>
        /// <param name="cbSize">The number of bytes in the byte array to use as data.</param>
        /// <param name="array">The input to compute the hash code for.</param>
        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            // Output is written back into the input array at the same offset, so the caller's
            // bytes stay as they were and both hashers see the identical chunk.
            hasherMD5.TransformBlock(array, ibStart, cbSize, array, ibStart);
            hasherSHA1.TransformBlock(array, ibStart, cbSize, array, ibStart);
        }

        /// <summary>
        /// Gets the encapsulated MD5 hash algorithm.
        /// </summary>
        public HashAlgorithm MD5
        {
            get
            {
                return hasherMD5;
            }
        }

        /// <summary>
        /// Gets the encapsulated SHA1 hash algorithm.
        /// </summary>
        public HashAlgorithm SHA1
        {
            get
            {
                return hasherSHA1;
            }
        }

        /// <summary>
        /// Returns the computed hash code.
        /// </summary>
        /// <returns>Returns the computed hash code</returns>
        protected override byte[] HashFinal()
        {
            // The one buffer serves first as an empty final input and then as the result array.
            byte[] zero = new byte[36];
            // A zero-length final block ends each hash without adding data, which makes each Hash
            // property readable below.
            hasherMD5.TransformFinalBlock(zero, 0, 0);
            hasherSHA1.TransformFinalBlock(zero, 0, 0);

            // MD5's 16 bytes land at offsets 0 to 15 and SHA-1's 20 bytes at 16 to 35, which fills
            // the 36 bytes exactly.
            Array.Copy(hasherMD5.Hash, 0, zero, 0, 16);
            Array.Copy(hasherSHA1.Hash, 0, zero, 16, 20);


            return zero;
        }

        /// <summary>
        /// Releases the unmanaged resources used by the System.Security.Cryptography.HashAlgorithm and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <b>True</b> to release both managed and unmanaged resources; <b>false</b> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The finalizer path does nothing; the inner hashers are cleared only on explicit
            // disposal.
            if (!disposing)
                return;

            hasherMD5.Clear();
            hasherSHA1.Clear();
        }
    }
}
