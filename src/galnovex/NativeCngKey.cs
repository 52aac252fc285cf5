/*
 * Wraps a CNG key handle and its storage-provider handle so callers can sign hashes, decrypt with
 * RSA, export public and private keys, delete the key, and import a PKCS#8 private key as a new
 * key. Open turns CspParameters with provider type 0 into the two handles. The constructor then
 * reads the key's algorithm group once, and every later operation branches on it. Signing,
 * decryption, property reads and export all use the same pattern: call CNG with no buffer to learn
 * the size, allocate, then call again. Import writes the key through the software provider,
 * finalizes it, frees its handles and reopens it by name through Open.
 */
using System;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
    /// <summary>
    /// Represents key stored in CNG key storage provider.
    /// </summary>
    [SecuritySafeCritical]
    [cnxqt("windows")]
    internal class NativeCngKey : jzuet
    {
        /// <summary>
        /// Format text for the error raised when no usable parser matches the key description; {0}
        /// receives that description.
        /// </summary>
        private const string ParserNotFoundMessage = "Could not find parser for the: {0}";
        /// <summary>
        /// Combined with the key length to name a curve when the blob check in SetCurveName fails;
        /// for example, a length of 256 gives nistp256.
        /// </summary>
        private const string NistCurvePrefix = "nistp";

        /// <summary>
        /// Set once from the Algorithm Group property; an unrecognised group is stored as -1, which
        /// makes both support checks return false.
        /// </summary>
        private readonly AsymmetricKeyAlgorithmId algorithm;
        private readonly IntPtr keyHandle;
        /// <summary>
        /// ReleaseHandles frees the two handles only when this is true; keys built by Open always
        /// pass true.
        /// </summary>
        private readonly bool ownsHandles;
        private readonly IntPtr providerHandle;
        /// <summary>
        /// Set only after NCryptDeleteKey succeeds, which has already freed the key handle, so
        /// ReleaseHandles must not free it again.
        /// </summary>
        private bool keyDeleted;

        /// <summary>
        /// Creates new <see cref="NativeCngKey"/>.
        /// </summary>
        /// <param name="keyHandle">NCRYPT_KEY_HANDLE value.</param>
        /// <param name="providerHandle">NCRYPT_PROV_HANDLE value.</param>
        /// <param name="getParameters">Cached parameters.</param>
        /// <param name="ownsHandles">Value indicating whether to release CNG handles upon dispose.</param>
        public NativeCngKey(IntPtr keyHandle, IntPtr providerHandle, Func<CspParameters> getParameters, bool ownsHandles)
            : base(getParameters)
        {
            this.keyHandle = keyHandle;
            this.providerHandle = providerHandle;
            this.ownsHandles = ownsHandles;

            // CNG reports the group as a UTF-16 string; matching is exact and case-sensitive, so
            // any other value falls to the default branch.
            switch (GetStringProperty("Algorithm Group"))
            {
                case "RSA":
                    algorithm = AsymmetricKeyAlgorithmId.RSA;
                    break;
                case "DSA":
                    algorithm = AsymmetricKeyAlgorithmId.DSA;
                    break;
                case "ECDSA":
                    algorithm = AsymmetricKeyAlgorithmId.ECDsa;
                    break;
                case "ECDH":
                    algorithm = AsymmetricKeyAlgorithmId.ECDH;
                    break;
                case "DH":
                    algorithm = AsymmetricKeyAlgorithmId.DiffieHellman;
                    break;
                default:
                    algorithm = (AsymmetricKeyAlgorithmId)(-1);
                    break;
            }
        }

        /// <summary>
        /// Determines whether <see cref="NativeCngKey"/> is supported.
        /// </summary>
        public static bool IsSupported
        {
            get
            {
                return zvfuj.qbywl && xevry.vjdun;
            }
        }

        /// <summary>
        /// Attempts to open CNG key with specified parameters.
        /// </summary>
        /// <param name="parameters">Key parameters.</param>
        /// <param name="silent">Value indicating whether to open the key without displaying any UI.</param>
        /// <param name="throwOnError">Value indicating whether to throw an exception instead of returning null on failure.</param>
        public static NativeCngKey Open(CspParameters parameters, bool silent, bool throwOnError)
        {
            // Provider type 0 marks CNG parameters; any legacy CryptoAPI provider type is refused
            // before any native call is made.
            if (parameters.ProviderType != 0)
            {
                if (!throwOnError)
                {
                    return null;
                }
                throw new CryptographicException("Not a CNG key.");
            }

            IntPtr provider;
            int result = zvfuj.NCryptOpenStorageProvider(out provider, parameters.ProviderName, 0);
            try
            {
                if (result != 0)
                {
                    if (!throwOnError)
                    {
                        return null;
                    }
                    throw new CryptographicException(vsbil.yaxws("Unable to open CNG key storage provider (0x{0:X8}).", result));
                }

                // 64 is the silent bit also used by Delete and ExportKey, and 32 is added when the
                // parameters ask for the machine key store; with both set, the flags are 96.
                int flags = 0;
                if (silent)
                {
                    flags |= 64;
                }
                if ((parameters.Flags & CspProviderFlags.UseMachineKeyStore) != 0)
                {
                    flags |= 32;
                }

                IntPtr key;
                result = zvfuj.NCryptOpenKey(provider, out key, parameters.KeyContainerName, parameters.KeyNumber, flags);
                if (result != 0)
                {
                    if (!throwOnError)
                    {
                        return null;
                    }
                    throw new CryptographicException(vsbil.yaxws("Unable to open CNG key (0x{0:X8}).", result));
                }

                // The delegate returns the same CspParameters object that was passed in, not a
                // copy.
                Func<CspParameters> getParameters = delegate { return parameters; };
                // Ownership of the provider handle moves to the new key: zeroing the local stops
                // the finally block from freeing it, while every failure path above leaves it set
                // so it is freed there.
                var ownedProvider = provider;
                provider = IntPtr.Zero;
                return new NativeCngKey(key, ownedProvider, getParameters, true);
            }
            finally
            {
                if (provider != IntPtr.Zero)
                {
                    FreeObject(provider);
                }
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="beyft"/> is supported by this key.
        /// RSA keys support PKCS#1 signatures and PSS signatures whose hash algorithms match.
        /// DSA and ECDSA keys support plain signatures with any supported hash except MD5.
        /// Supported hash algorithms are MD5, SHA-1, SHA-256, SHA-384 and SHA-512.
        /// </summary>
        /// <param name="signatureInfo"><see cref="beyft"/> to check.</param>
        public override bool boqqh(beyft signatureInfo)
        {
            // The first switch checks the padding against the key's algorithm; the second then
            // limits the hash to five algorithms.
            switch (algorithm)
            {
                case AsymmetricKeyAlgorithmId.RSA:
                    // RSA accepts padding pnqjf, or tihes only when qrexf equals rqyjp; for
                    // example, tihes with SHA-256 and SHA-1 is rejected.
                    if (signatureInfo.gwreh != mwxye.pnqjf && (signatureInfo.gwreh != mwxye.tihes || signatureInfo.qrexf != signatureInfo.rqyjp))
                    {
                        return false;
                    }
                    break;
                case AsymmetricKeyAlgorithmId.DSA:
                case AsymmetricKeyAlgorithmId.ECDsa:
                    if (signatureInfo.gwreh != mwxye.hbdci || signatureInfo.qrexf == SignatureHashAlgorithm.MD5)
                    {
                        return false;
                    }
                    break;
                default:

                    return false;
            }

            // Any hash outside these five, such as MD5SHA1, returns false even when the padding
            // check passed.
            switch (signatureInfo.qrexf)
            {
                case SignatureHashAlgorithm.MD5:
                case SignatureHashAlgorithm.SHA1:
                case SignatureHashAlgorithm.SHA256:
                case SignatureHashAlgorithm.SHA384:
                case SignatureHashAlgorithm.SHA512:

                    return true;
                default:

                    return false;
            }
        }

        /// <summary>
        /// Signs supplied hash.
        /// </summary>
        /// <param name="hash">Hash to be signed.</param>
        /// <param name="signatureInfo">Information about hash algorithm and padding.</param>
        [SecuritySafeCritical]
        public override byte[] ldzlz(byte[] hash, beyft signatureInfo)
        {
            veqpy();

            SignatureHashAlgorithm hashAlgorithm = signatureInfo.qrexf;
            // Rejected up front, before any padding memory is allocated.
            if (hashAlgorithm == SignatureHashAlgorithm.MD5SHA1)
            {
                throw new CryptographicException("MD5SHA1 signatures are not supported for CNG keys.");
            }

            // Holds the unmanaged padding structure until both NCryptSignHash calls finish; the
            // finally block releases it even when signing throws.
            IDisposable toDispose = null;
            try
            {
                mwxye padding = signatureInfo.gwreh;
                IntPtr paddingInfo;
                int flags;
                if (algorithm == AsymmetricKeyAlgorithmId.RSA)
                {
                    if (padding == mwxye.pnqjf)
                    {
                        // The enum name, such as SHA256, becomes a NUL-terminated UTF-16 string
                        // that serves as the hash algorithm identifier.
                        var hashName = Encoding.Unicode.GetBytes(hashAlgorithm + "\0");
                        // Layout: one pointer-sized slot followed by the name, with the slot
                        // pointing at the name inside the same buffer. On 64-bit, SHA256 gives 8 +
                        // 14 = 22 bytes and the slot holds base + 8.
                        var paddingBuffer = new ziqux(IntPtr.Size + hashName.Length);
                        toDispose = paddingBuffer;
                        paddingBuffer.ggwjj(0, new IntPtr(paddingBuffer.seehb().ToInt64() + IntPtr.Size));
                        paddingBuffer.gcevf(hashName, 0, hashName.Length, IntPtr.Size);
                        paddingInfo = paddingBuffer.seehb();
                        // Flag 2 goes with this hash-name structure; flag 8 goes with the
                        // structure built for tihes.
                        flags = 2;
                    }
                    else if (padding == mwxye.tihes)
                    {
                        if (signatureInfo.qrexf != signatureInfo.rqyjp)
                        {
                            throw new CryptographicException("RSA/PSS with mismatched hash algorithms is not supported for this key.");
                        }
                        // Built from the hash algorithm and signatureInfo.vncnd; the cast below
                        // yields the pointer handed to CNG.
                        var pssInfo = new xvoha(signatureInfo.qrexf, signatureInfo.vncnd);
                        toDispose = pssInfo;
                        paddingInfo = (IntPtr)pssInfo;
                        flags = 8;
                    }
                    else
                    {
                        throw new CryptographicException("Padding scheme is not supported for this algorithm.");
                    }
                }
                else if (padding == mwxye.hbdci)
                {
                    // Padding hbdci on a non-RSA key signs with no padding structure and no flags.
                    paddingInfo = IntPtr.Zero;
                    flags = 0;
                }
                else
                {
                    throw new CryptographicException("Padding scheme is not supported for this algorithm.");
                }

                int signatureLength;
                // The first call passes no output buffer, so CNG only reports the signature size
                // needed.
                int result = zvfuj.NCryptSignHash(keyHandle, paddingInfo, hash, hash.Length, null, 0, out signatureLength, flags);
                if (result != 0)
                {
                    throw new CryptographicException(vsbil.yaxws("Unable to prepare to sign hash using CNG key (0x{0:X8}).", result));
                }

                var signature = new byte[signatureLength];
                result = zvfuj.NCryptSignHash(keyHandle, paddingInfo, hash, hash.Length, signature, signatureLength, out signatureLength, flags);
                if (result != 0)
                {
                    throw new CryptographicException(vsbil.yaxws("Unable to sign hash using CNG key (0x{0:X8}).", result));
                }

                // The count reported by the second call, not the first estimate, is passed to
                // aqjgp.cfnaj along with the buffer.
                signature = aqjgp.cfnaj(signature, 0, signatureLength);
                return signature;
            }
            finally
            {
                if (toDispose != null)
                {
                    toDispose.Dispose();
                }
            }
        }

        /// <summary>
        /// Determines whether supplied <see cref="kicip"/> is supported by this key.
        /// Returns <see langword="true"/> when this is an RSA key and both hash algorithms
        /// of the padding information are equal.
        /// </summary>
        /// <param name="encryptionInfo"><see cref="kicip"/> to check.</param>
        public override bool fmoiv(kicip encryptionInfo)
        {
            if (algorithm != AsymmetricKeyAlgorithmId.RSA)
            {
                return false;
            }

            // This comparison applies whatever mpyfk holds.
            if (encryptionInfo.gkggc != encryptionInfo.abhin)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Decrypts supplied data.
        /// </summary>
        /// <param name="data">Value to be decrypted.</param>
        /// <param name="encryptionInfo">Padding information.</param>
        [SecuritySafeCritical]
        public override byte[] wvizg(byte[] data, kicip encryptionInfo)
        {
            veqpy();

            if (algorithm != AsymmetricKeyAlgorithmId.RSA)
            {
                throw new CryptographicException("Decryption is only supported with RSA algorithm.");
            }

            woqyb oaepInfo;
            int flags;
            xunbn padding = encryptionInfo.mpyfk;
            if (padding == xunbn.crxwj)
            {
                if (encryptionInfo.gkggc != encryptionInfo.abhin)
                {
                    throw new CryptographicException("RSA/OAEP with mismatched hash algorithms is not supported for this key.");
                }
                // Built from abhin and nhefp; flag 4 goes with this structure, while zpmim uses
                // flag 2 and no structure.
                oaepInfo = new woqyb(encryptionInfo.abhin, encryptionInfo.nhefp);
                flags = 4;
            }
            else if (padding == xunbn.zpmim)
            {
                oaepInfo = null;
                flags = 2;
            }
            else
            {
                throw new CryptographicException("Padding scheme is not supported for this algorithm.");
            }

            // using accepts a null oaepInfo, and keeping both decrypt calls inside it keeps the
            // pointer valid until the second call returns.
            using (oaepInfo)
            {
                var info = oaepInfo;
                IntPtr paddingInfo = info != null ? (IntPtr)info : IntPtr.Zero;
                veqpy();

                // Starting at -1 lets the check below treat a length that was never set as
                // failure, even when the status is 0.
                int length = -1;
                int result = zvfuj.NCryptDecrypt(keyHandle, data, data.Length, paddingInfo, null, 0, out length, flags);
                if (result != 0 || length < 0)
                {
                    throw new CryptographicException(vsbil.yaxws("Unable to decrypt value using CNG key (0x{0:X8}).", result));
                }

                var output = new byte[length];
                result = zvfuj.NCryptDecrypt(keyHandle, data, data.Length, paddingInfo, output, length, out length, flags);
                if (result != 0)
                {
                    throw new CryptographicException(vsbil.yaxws("Unable to decrypt value using CNG key (0x{0:X8}).", result));
                }

                // As in signing, only the count reported by the second call is passed on with the
                // buffer.
                output = aqjgp.cfnaj(output, 0, length);
                return output;
            }
        }

        /// <summary>
        /// Delete the key container in the key storage provider (KSP) and destroy this CNG key.
        /// </summary>
        /// <remarks>
        /// The method releases the underlying CNG key handle and no longer allows any key operations with this key object.
        /// </remarks>
        /// <param name="silent">
        /// Specifies that the key should be deleted without displaying any UI.
        /// </param>
        /// <param name="throwOnError">
        /// Specifies whether exception should be thrown when the operation fails.
        /// </param>
        public void Delete(bool silent, bool throwOnError)
        {
            veqpy();

            int flags = silent ? 64 : 0;
            int result = zvfuj.NCryptDeleteKey(keyHandle, flags);
            // When the delete fails and throwOnError is false, the method returns quietly and the
            // key stays open and usable.
            if (result != 0)
            {
                if (throwOnError)
                {
                    throw new CryptographicException(vsbil.yaxws("Unable to delete CNG key (0x{0:X8}).", result));
                }
            }
            else
            {
                // Marked deleted before Dispose because a successful NCryptDeleteKey has already
                // released the key handle; only the provider handle is still freed.
                keyDeleted = true;
                Dispose();
            }
        }

        /// <summary>
        /// Attempts to open key with specified parameters to determine whether it is CNG key.
        /// </summary>
        /// <param name="parameters">CSP parameters.</param>
        public static bool IsCngKey(CspParameters parameters)
        {
            // If this succeeds CNG key is opened, otherwise returns null.
            using (NativeCngKey key = Open(parameters, true, false))
            {
                // Disposing here frees the probe's handles at once; using allows a null key, and a
                // ProviderType other than 0 also gives false.
                return key != null;
            }
        }

        /// <summary>
        /// Exports CNG public key information as <see cref="PublicKeyInfo"/>.
        /// </summary>
        public PublicKeyInfo GetPublicKeyInfo()
        {
            veqpy();

            // Elliptic-curve keys need a separate public blob type; all other algorithms use the
            // generic one.
            string blobType = IsEllipticCurve() ? "ECCPUBLICBLOB" : "PUBLICBLOB";
            byte[] blob = ExportKey(true, blobType);
            // ozdit is the Length property read as a 4-byte integer, which is the key size CNG
            // reports.
            var keyDescription = new dquso
            {
                maloi = algorithm,
                ozdit = BitConverter.ToInt32(GetProperty("Length"), 0)
            };

            SetCurveName(blob, keyDescription);

            // The description, including the curve name for EC keys, selects the parser; a null
            // result or a false hqsse.shyqd both end in the not-found error.
            var parser = yprzc.ukbdl(keyDescription);
            if (parser == null || !parser.hqsse.shyqd)
            {
                throw new CryptographicException(vsbil.yaxws(ParserNotFoundMessage, keyDescription));
            }

            return parser.hqsse.pyjhk.szmed(blob);
        }

        private void SetCurveName(byte[] blob, dquso keyDescription)
        {
            if (IsEllipticCurve())
            {
                // When wrbws.mhcff accepts the blob, the curve name comes from the key's
                // ECCCurveName property, lowercased; otherwise it is built from the key length.
                if (wrbws.mhcff(blob))
                {
                    keyDescription.vflqz = GetStringProperty("ECCCurveName").ToLowerInvariant();
                }
                else
                {
                    keyDescription.vflqz = NistCurvePrefix + keyDescription.ozdit;
                }
            }
        }

        private bool IsEllipticCurve()
        {
            return algorithm == AsymmetricKeyAlgorithmId.ECDsa || algorithm == AsymmetricKeyAlgorithmId.ECDH;
        }

        /// <summary>
        /// Exports CNG private key information as <see cref="PrivateKeyInfo"/>.
        /// </summary>
        /// <param name="silent">Value indicating whether to export the key without displaying any UI.</param>
        [SecuritySafeCritical]
        public override PrivateKeyInfo keyow(bool silent)
        {
            veqpy();

            // This branch needs an RSA key, with xevry.eqytu true and xevry.ignev false; every
            // other key exports as a PKCS#8 blob.
            if (algorithm == AsymmetricKeyAlgorithmId.RSA && xevry.eqytu && !xevry.ignev)
            {
                // CNG RSA keys cannot be exported directly on Windows Vista.
                return ExportRsaPrivateKeyOnVista(silent);
            }

            string blobType = "PKCS8_PRIVATEKEY";
            byte[] blob = ExportKey(silent, blobType);
            var privateKey = new PrivateKeyInfo();
            privateKey.oysgv(blob, null);
            return privateKey;
        }

        /// <summary>
        /// Exports CNG RSA private key on Windows Vista as <see cref="PrivateKeyInfo"/> containing <see cref="System.Security.Cryptography.RSAParameters"/>.
        /// </summary>
        /// <param name="silent">Value indicating whether to export the key without displaying any UI.</param>
        private PrivateKeyInfo ExportRsaPrivateKeyOnVista(bool silent)
        {
            // The full private blob is parsed by fpfin.qambg.igbnd, and D is dropped from the
            // resulting RSAParameters before they go to RSAManaged.
            byte[] blob = ExportKey(silent, "RSAFULLPRIVATEBLOB");
            var parameters = fpfin.qambg.igbnd(blob).GetRSAParameters();

            parameters.D = null;

            // In FIPS-only mode the method throws here, before RSAManaged is created.
            if (CryptoHelper.UseFipsAlgorithmsOnly)
            {
                throw new CryptographicException("Unable to export RSA CNG private key on Windows Vista in FIPS-only mode.");
            }

            var rsa = new RSAManaged();
            rsa.ImportParameters(parameters);
            // The key is re-exported with private parameters and wrapped in a new PrivateKeyInfo.
            return new PrivateKeyInfo(rsa.ExportParameters(true));
        }

        /// <summary>
        /// Disposes this <see cref="NativeCngKey"/>.
        /// </summary>
        /// <param name="disposing">Value indicating whether managed resources shall be disposed as well.</param>
        [SecuritySafeCritical]
        protected override void jscrn(bool disposing)
        {
            // The disposing argument is passed through; ReleaseHandles frees native handles the
            // same way whether it is true or false.
            ReleaseHandles(disposing);
        }

        /// <summary>
        /// Imports the private key into a new CNG key using specified parameters and opens it.
        /// </summary>
        /// <param name="privateKey">Private key which should be imported into the key.</param>
        /// <param name="options">CNG key creation parameters.</param>
        internal static NativeCngKey Import(PrivateKeyInfo privateKey, CngKeyCreationOptions options)
        {
            if (privateKey == null)
            {
                throw new ArgumentNullException(nameof(privateKey));
            }
            // The key is written, finalized and its handles closed before Open finds it again by
            // name. Open is told to be silent and to throw, so a failed reopen raises an exception
            // rather than returning null.
            ImportKey(privateKey, options);
            return Open(GetCspParameters(options), true, true);
        }

        private void ReleaseHandles(bool disposing)
        {
            // Keys that do not own their handles leave them alone; here handles are freed with
            // NCryptFreeObject directly and its status is ignored, unlike in FreeObject.
            if (ownsHandles)
            {
                if (keyHandle != IntPtr.Zero && !keyDeleted)
                {
                    zvfuj.NCryptFreeObject(keyHandle);
                }
                if (providerHandle != IntPtr.Zero)
                {
                    zvfuj.NCryptFreeObject(providerHandle);
                }
            }
        }

        /// <summary>
        /// Imports the private key into a new CNG key in the software key storage provider.
        /// </summary>
        /// <param name="privateKeyInfo">Private key to be imported into CNG key.</param>
        /// <param name="options">Creation parameters.</param>
        private static void ImportKey(PrivateKeyInfo privateKeyInfo, CngKeyCreationOptions options)
        {
            var key = IntPtr.Zero;
            var provider = IntPtr.Zero;
            try
            {
                var keyName = options.KeyName;
                var pkcs8 = GetPkcs8(privateKeyInfo);
                // The new key's name travels in a one-entry buffer list built from fhhpx; it is
                // created inside using so its memory stays in place for the import call.
                var nameBuffer = new fhhpx(kfisz.kznuw.oxfme, keyName);

                kfisz.khtab parameterList;
                uint flags;
                using (var buffers = new prrhf((twqcv<fhhpx>)new[] { nameBuffer }))
                {
                    provider = OpenSoftwareProvider();
                    parameterList = buffers.zoxcr();
                    // 1088 is 1024 plus the silent bit 64, combined with the option flags.
                    // Example: legacy store and machine scope give 1088 | 544 = 1632; the import
                    // gets 1632 & ~512 = 1120 and FinalizeKey gets 512.
                    flags = 1088u | options.GetImportFlags();

                    zvfuj.gqdxt(zvfuj.NCryptImportKey(provider, IntPtr.Zero, "PKCS8_PRIVATEKEY", ref parameterList, out key, pkcs8, pkcs8.Length, flags & ~512u));
                }

                // The export policy is set between the import and FinalizeKey, and FinalizeKey
                // receives only the legacy-store bit.
                SetExportPolicy(key);
                FinalizeKey(key, flags & 512u);
            }
            finally
            {
                // Both handles are always freed here, even on success, because Import reopens the
                // key by name.
                if (key != IntPtr.Zero)
                {
                    FreeObject(key);
                }
                if (provider != IntPtr.Zero)
                {
                    FreeObject(provider);
                }
            }
        }

        private static void FreeObject(IntPtr handle)
        {
            zvfuj.gqdxt(zvfuj.NCryptFreeObject(handle));
        }

        private static IntPtr OpenSoftwareProvider()
        {
            IntPtr provider;
            zvfuj.gqdxt(zvfuj.NCryptOpenStorageProvider(out provider, "Microsoft Software Key Storage Provider", 0));
            return provider;
        }

        private static CspParameters GetCspParameters(CngKeyCreationOptions options)
        {
            // Provider type 0 lets Open accept these parameters, and the provider name matches the
            // one ImportKey wrote to.
            var parameters = new CspParameters(0, "Microsoft Software Key Storage Provider", options.KeyName);
            if (options.IsMachineKey)
            {
                parameters.Flags |= CspProviderFlags.UseMachineKeyStore;
            }

            // Open passes KeyNumber 0 unchanged to NCryptOpenKey as its key-spec argument.
            parameters.KeyNumber = 0;
            return parameters;
        }

        private static void FinalizeKey(IntPtr key, uint flags)
        {
            zvfuj.gqdxt(zvfuj.NCryptFinalizeKey(key, flags));
        }

        private static void SetExportPolicy(IntPtr key)
        {
            // BitConverter gives the 4-byte encoding of 3, and its length is passed alongside.
            byte[] value = BitConverter.GetBytes(3);
            zvfuj.gqdxt(zvfuj.NCryptSetProperty(key, "Export Policy", value, value.Length, 0u));
        }

        private static byte[] GetPkcs8(PrivateKeyInfo privateKeyInfo)
        {
            var stream = new System.IO.MemoryStream();
            // Saved as raw PKCS#8 with a null password argument, matching the blob type name
            // passed to NCryptImportKey.
            privateKeyInfo.Save(stream, null, PrivateKeyFormat.RawPkcs8);
            return stream.ToArray();
        }

        private byte[] GetProperty(string name)
        {
            veqpy();

            // As in decryption, starting at -1 lets a length that CNG never set count as failure.
            int length = -1;
            int result = zvfuj.NCryptGetProperty(keyHandle, name, null, 0, out length, 0);
            if (result != 0 || length < 0)
            {
                throw new CryptographicException(vsbil.yaxws("Unable to get CNG key property (0x{0:X8}).", result));
            }

            var value = new byte[length];
            result = zvfuj.NCryptGetProperty(keyHandle, name, value, length, out length, 0);
            if (result != 0)
            {
                throw new CryptographicException(vsbil.yaxws("Unable to get CNG key property (0x{0:X8}).", result));
            }

            // Trimmed to the length from the second call; the constructor and GetPublicKeyInfo
            // rely on this through GetStringProperty and the Length property.
            value = aqjgp.cfnaj(value, 0, length);
            return value;
        }

        private string GetStringProperty(string name)
        {
            var value = GetProperty(name);
            // CNG string properties are UTF-16 with a terminating NUL; trimming turns RSA followed
            // by NUL into RSA, which the constructor's switch matches.
            return Encoding.Unicode.GetString(value).TrimEnd('\0');
        }

        private byte[] ExportKey(bool silent, string blobType)
        {
            // Uses the same silent bit 64 as Open and Delete; GetPublicKeyInfo always passes true
            // here.
            int flags = silent ? 64 : 0;
            int length;
            int result = zvfuj.NCryptExportKey(keyHandle, IntPtr.Zero, blobType, IntPtr.Zero, null, 0, out length, flags);
            if (result != 0 || length < 0)
            {
                throw new CryptographicException(vsbil.yaxws("Unable to export CNG key (0x{0:X8}).", result));
            }

            var blob = new byte[length];
            // As in the other two-call helpers, the buffer is trimmed to the length reported by
            // the second call.
            result = zvfuj.NCryptExportKey(keyHandle, IntPtr.Zero, blobType, IntPtr.Zero, blob, length, out length, flags);
            if (result != 0)
            {
                throw new CryptographicException(vsbil.yaxws("Unable to export CNG key (0x{0:X8}).", result));
            }

            blob = aqjgp.cfnaj(blob, 0, length);
            return blob;
        }
    }
}
