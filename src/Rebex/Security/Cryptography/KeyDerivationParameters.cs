/*
 * Carries the settings that a key derivation routine reads: the function name, the hash algorithm,
 * an HMAC key, secrets added before and after each round, and an internal salt, info and iteration
 * count. Every property stores and returns exactly what it is given, with no validation. Unset
 * members stay null, or zero for the count.
 */
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography
{
    /// <summary>
    /// Represents options for key material derivation.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class is used to provide parameters for <see cref="KeyDerivationFunction"/>.
    /// </para>
    /// </remarks>
    public class KeyDerivationParameters
    {
        private string keyDerivationFunction;
        private HashingAlgorithmId hashAlgorithm;
        /// <summary>
        /// Arrays are held by reference and no setter copies them, so a caller who changes or wipes
        /// its array afterwards changes it here as well.
        /// </summary>
        private byte[] hmacKey;
        private byte[] secretAppend;
        private byte[] secretPrepend;

        /// <summary>
        /// Gets or sets key derivation function.
        /// </summary>
        /// <value>
        /// A key derivation function.
        /// </value>
        public string KeyDerivationFunction
        {
            get
            {
                return keyDerivationFunction;
            }

            set
            {
                keyDerivationFunction = value;
            }
        }

        /// <summary>
        /// Gets or sets hash algorithm.
        /// </summary>
        public HashingAlgorithmId HashAlgorithm
        {
            get
            {
                return hashAlgorithm;
            }

            set
            {
                hashAlgorithm = value;
            }
        }

        /// <summary>
        /// Gets or sets key for hmac key derivation functions.
        /// </summary>
        public byte[] HmacKey
        {
            get
            {
                return hmacKey;
            }

            set
            {
                hmacKey = value;
            }
        }

        /// <summary>
        /// Gets or sets secret appended to each round of derivation.
        /// </summary>
        public byte[] SecretAppend
        {
            get
            {
                return secretAppend;
            }

            set
            {
                secretAppend = value;
            }
        }

        /// <summary>
        /// Gets or sets secret prepended to each round of derivation.
        /// </summary>
        /// <value>
        /// A SecretPrepend.
        /// </value>
        public byte[] SecretPrepend
        {
            get
            {
                return secretPrepend;
            }

            set
            {
                secretPrepend = value;
            }
        }

        /// <summary>
        /// Salt, info and iteration count have no public property, so only code in the same
        /// assembly can set them; until then they are null and 0.
        /// </summary>
        internal byte[] salt;

        internal byte[] info;

        internal int iterationCount;

        /// <summary>
        /// TLS PRF inputs: the protocol version number, the seed and the label bytes.
        /// </summary>
        internal int xvzlz;

        internal byte[] ogjhu;

        internal byte[] uqmvk;

    }
}
