/*
 * Implements Twofish on top of TwofishCore and TwofishTransform. The public constructor refuses to
 * run when only FIPS algorithms are allowed, while internal callers may pass true to skip that
 * check. The Mode and Padding setters narrow the base class to the modes listed below. Both
 * factory methods check the key and IV through the same helper and then build a fresh core from
 * the key; they differ only in the last flag passed to the transform.
 */
using System;
using System.Security.Cryptography;
using Rebex.Security.Internal;

namespace Rebex.Security.Cryptography
{
    /// <summary>
    /// Managed Twofish cryptography object.
    /// </summary>
    internal class TwofishManaged : Twofish
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TwofishManaged"/> class.
        /// </summary>
        public TwofishManaged()
            : this(false)
        { }

        // internal constructor that allows FIPS-mode override
        internal TwofishManaged(bool override_fips)
        {
            // this class is FIPS-noncompliant
            if (!override_fips && CryptoHelper.UseFipsAlgorithmsOnly)
                throw new CryptographicException("Algorithm not supported in FIPS-compliant mode.");
        }

        /// <summary>
        /// When overridden in a derived class, generates a random initialization vector (IV) to use for the algorithm.
        /// </summary>
        public override void GenerateIV()
        {
            // The shift converts bits to bytes: the 128-bit block gives a 16-byte random IV.
            IVValue = CryptoHelper.GetRandomBytes(BlockSizeValue >> 3);
        }

        /// <summary>
        /// When overridden in a derived class, generates a random cryptographic key to use for the algorithm.
        /// </summary>
        public override void GenerateKey()
        {
            // The 192-bit default key gives 24 random bytes; if KeySize was changed earlier, that
            // size sets the length instead.
            KeyValue = CryptoHelper.GetRandomBytes(KeySizeValue >> 3);
        }

        /// <summary>
        /// Gets or sets the block cipher mode to use for encryption.
        /// </summary>
        /// <value></value>
        /// <returns>
        /// One of the <see cref="T:System.Security.Cryptography.CipherMode"/> enumeration values that indicates the block cipher mode to use for encryption. The default value is <see cref="F:System.Security.Cryptography.CipherMode.CBC"/>.
        /// </returns>
        /// <exception cref="T:System.Security.Cryptography.CryptographicException">The property is set to a value other than <b>ECB</b> or <b>CBC</b>.</exception>
        /// <PermissionSet><IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"/><IPermission class="System.Security.Permissions.EnvironmentPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"/></PermissionSet>
        public override CipherMode Mode
        {
            get { return ModeValue; }
            set
            {
                // CipherMode numbers CBC as 1 and ECB as 2, so only those two pass; OFB, CFB and
                // CTS, numbered 3 to 5, throw.
                if ((int)value < 1 || (int)value > 2)
                    throw new CryptographicException($"Mode {value} not supported.");

                ModeValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the padding mode used in the symmetric algorithm.
        /// </summary>
        /// <value></value>
        /// <returns>
        /// One of the <see cref="T:System.Security.Cryptography.PaddingMode"/> values. The default value is <see cref="F:System.Security.Cryptography.PaddingMode.PKCS7"/>.
        /// </returns>
        /// <exception cref="T:System.Security.Cryptography.CryptographicException">The property is set to a value other than <b>None</b>, <b>PKCS7</b> or <b>Zeros</b>.</exception>
        public override PaddingMode Padding
        {
            get { return PaddingValue; }
            set
            {
                // PaddingMode numbers None, PKCS7 and Zeros as 1 to 3, so ANSIX923 and ISO10126,
                // numbered 4 and 5, are rejected.
                if ((int)value < 1 || (int)value > 3)
                    throw new CryptographicException($"Padding mode {value} not supported.");

                PaddingValue = value;
            }
        }

        /// <summary>
        /// When overridden in a derived class, creates a symmetric encryptor object with the specified <see cref="P:System.Security.Cryptography.SymmetricAlgorithm.Key"/> and initialization vector (IV).
        /// </summary>
        /// <returns>
        /// A symmetric encryptor object.
        /// </returns>
        /// <param name="rgbKey">The secret key to use for the symmetric algorithm.</param>
        /// <param name="rgbIV">The initialization vector to use for the symmetric algorithm.</param>
        public override ICryptoTransform CreateEncryptor(byte[] rgbKey, byte[] rgbIV)
        {
            // The key and IV are passed by reference, so the transform below gets whatever the
            // helper leaves in them after checking them against the current sizes, mode and legal
            // key sizes.
            CryptoHelper.CheckCBCKeyIVPaddingAndArguments(ref rgbKey, ref rgbIV, KeySizeValue, BlockSizeValue, ModeValue, LegalKeySizesValue);
            // Every call builds a new TwofishCore from the key, so transforms never share a core;
            // true here, against false in CreateDecryptor, is the only difference between the two
            // methods.
            return new TwofishTransform(new TwofishCore(rgbKey), rgbIV, ModeValue, PaddingValue, true);
        }

        /// <summary>
        /// When overridden in a derived class, creates a symmetric decryptor object with the specified <see cref="P:System.Security.Cryptography.SymmetricAlgorithm.Key"/> and initialization vector (IV).
        /// </summary>
        /// <returns>
        /// A symmetric decryptor object.
        /// </returns>
        /// <param name="rgbKey">The secret key to use for the symmetric algorithm.</param>
        /// <param name="rgbIV">The initialization vector to use for the symmetric algorithm.</param>
        public override ICryptoTransform CreateDecryptor(byte[] rgbKey, byte[] rgbIV)
        {
            // Uses the same check as CreateEncryptor, so both directions accept and reject the
            // same key, IV and mode combinations.
            CryptoHelper.CheckCBCKeyIVPaddingAndArguments(ref rgbKey, ref rgbIV, KeySizeValue, BlockSizeValue, ModeValue, LegalKeySizesValue);
            return new TwofishTransform(new TwofishCore(rgbKey), rgbIV, ModeValue, PaddingValue, false);
        }
    }
}
