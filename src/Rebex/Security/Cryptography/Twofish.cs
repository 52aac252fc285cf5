/*
 * Abstract Twofish base that sets a 192-bit default key and a 128-bit block and takes its legal
 * sizes from TwofishCore. Create returns TwofishManaged, so Create throws when only FIPS
 * algorithms are allowed.
 */
using System.Security.Cryptography;
using Rebex.Security.Internal;

namespace Rebex.Security.Cryptography
{
    /// <summary>
    /// Provides an abstract (MustInherit in Visual Basic) base class from which all implementations of Twofish must derive.
    /// </summary>
    internal abstract class Twofish : SymmetricAlgorithm
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Twofish"/> class.
        /// </summary>
        protected Twofish()
        {
            // defaults
            KeySizeValue = 192;
            // A 128-bit block means 16-byte IVs, and the 192-bit default key is 24 bytes.
            BlockSizeValue = 128;

            // legal sizes
            LegalKeySizesValue = TwofishCore.GetLegalKeySizes();
            LegalBlockSizesValue = TwofishCore.GetLegalBlockSizes();
        }

        /// <summary>
        /// Creates an instance of the <see cref="Twofish"/> class.
        /// </summary>
        /// <returns>
        /// A new instance of the <see cref="Twofish"/> class.
        /// </returns>
        public static Twofish Create()
        {
            return new TwofishManaged();
        }
    }
}
