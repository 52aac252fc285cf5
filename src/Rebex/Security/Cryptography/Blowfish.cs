/*
 * Abstract Blowfish base that sets a 256-bit default key and a 64-bit block, and takes its legal
 * key and block sizes from BlowfishCore. Create always returns the managed implementation.
 */
using System.Security.Cryptography;
using Rebex.Security.Internal;

namespace Rebex.Security.Cryptography
{
    /// <summary>
    /// Provides an abstract (MustInherit in Visual Basic) base class from which all implementations of Blowfish must derive.
    /// </summary>
    internal abstract class Blowfish : SymmetricAlgorithm
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Blowfish"/> class.
        /// </summary>
        protected Blowfish()
        {
            // defaults
            KeySizeValue = 256;
            // 64 bits is an 8-byte block, so IVs for this cipher are 8 bytes long.
            BlockSizeValue = 64;

            // legal sizes
            LegalKeySizesValue = BlowfishCore.GetLegalKeySizes();
            LegalBlockSizesValue = BlowfishCore.GetLegalBlockSizes();
        }

        /// <summary>
        /// Creates an instance of the <see cref="Blowfish"/> class.
        /// </summary>
        /// <returns>
        /// A new instance of the <see cref="Blowfish"/> class.
        /// </returns>
        public static Blowfish Create()
        {
            return new BlowfishManaged();
        }
    }
}
