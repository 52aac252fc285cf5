/*
 * Supplies the ARCFOUR stream cipher as a SymmetricAlgorithm. It refuses to construct when the
 * runtime allows only FIPS algorithms, unless an internal caller passes the override. The
 * encryptor and the decryptor are the same transform, built from the key alone, and the IV
 * argument is never used.
 */
using System.Security.Cryptography;
using Rebex.Security.Internal;

namespace Rebex.Security.Cryptography
{
    /// <summary>
    /// Managed ARCFOUR cryptography object.
    /// </summary>
    internal class ArcFourManaged : ArcFour
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ArcFourManaged"/> class.
        /// </summary>
        public ArcFourManaged()
            : this(false)
        { }

        // internal constructor that allows FIPS-mode override
        internal ArcFourManaged(bool override_fips)
        {
            // this class is FIPS-noncompliant
            if (!override_fips && CryptoHelper.UseFipsAlgorithmsOnly)
                throw new CryptographicException("Algorithm not supported in FIPS-compliant mode.");
        }

        /// <summary>
        /// When overridden in a derived class, creates a symmetric decryptor object with the specified <see cref="P:System.Security.Cryptography.SymmetricAlgorithm.Key"/> and initialization vector (IV).
        /// </summary>
        /// <returns>
        /// A ARCFOUR decryptor object.
        /// </returns>
        /// <param name="rgbKey">The secret key to use for the symmetric algorithm.</param>
        /// <param name="rgbIV">The initialization vector to use for the symmetric algorithm.</param>
        public override ICryptoTransform CreateDecryptor(byte[] rgbKey, byte[] rgbIV)
        {
            // rgbIV is ignored because ARCFOUR has no IV; its keystream depends only on the key.
            return new ArcFourTransform(rgbKey);
        }

        /// <summary>
        /// When overridden in a derived class, creates a symmetric encryptor object with the specified <see cref="P:System.Security.Cryptography.SymmetricAlgorithm.Key"/> and initialization vector (IV).
        /// </summary>
        /// <returns>
        /// A ARCFOUR encryptor object.
        /// </returns>
        /// <param name="rgbKey">The secret key to use for the symmetric algorithm.</param>
        /// <param name="rgbIV">The initialization vector to use for the symmetric algorithm.</param>
        public override ICryptoTransform CreateEncryptor(byte[] rgbKey, byte[] rgbIV)
        {
            // ARCFOUR XORs data with a keystream, so encryption and decryption are the same
            // operation and one transform serves both directions.
            return CreateDecryptor(rgbKey, rgbIV);
        }
    }
}
