/*
 * Base class for asymmetric keys held in a BCrypt key handle, where a yprzc descriptor supplies
 * the algorithm handle, key size, key formatter and blob type names. A key either comes in through
 * the import methods or is generated on first use by EnsureKey. HasPublicKey and HasPrivateKey
 * record which half is present. Signing, verification, encryption, decryption, export and key
 * agreement all share _keyHandle. Each native call with a variable-sized output is made twice:
 * first to learn the size, then to fill a buffer of that size. Static lazy probes test which
 * key-derivation functions the platform accepts.
 */
using System;
using System.Security;
using System.Security.Cryptography;
using System.Threading;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace galnovex
{
    [SecuritySafeCritical]
    internal abstract class wsqnd : IDisposable, sippy
    {
        /// <summary>
        /// VerifyHash maps these two status values to a false result instead of passing them to
        /// kfisz.lpnbs.
        /// </summary>
        private const uint StatusInvalidSignature = 0xC000A000;
        private const uint StatusInvalidParameter = 0xC000000D;
        /// <summary>
        /// Padding flags passed to the native sign, verify, encrypt and decrypt calls; each one
        /// must match the kind of padding-info structure passed alongside it.
        /// </summary>
        private const uint PadPkcs1 = 2;
        private const uint PadOaep = 4;
        private const uint PadPss = 8;

        /// <summary>
        /// Null until a key is imported or generated, and released in Dispose(bool);
        /// CreateKeyMaterialDeriver moves a handle out of a temporary instance by nulling this
        /// field.
        /// </summary>
        private kfisz.wihor _keyHandle;
        private readonly int _keySize;
        private readonly string _algorithmName;
        /// <summary>
        /// Keyed by algorithm name plus the FIPS-only setting, so the same name can give different
        /// results in each mode.
        /// </summary>
        private static readonly Func<dojck, xzdhc> _algorithmSupportLookup;
        private static readonly Lazy<bool> _truncateSupported;
        private static readonly Lazy<bool> _tlsPrfSupported;
        /// <summary>
        /// Passed as the import or export key argument to BCrypt calls that use no wrapping key.
        /// </summary>
        private static readonly kfisz.wihor _nullKeyHandle;
        private bool _disposed;
        private bool _hasPrivateKey;
        private bool _hasPublicKey;
        /// <summary>
        /// Copy of the blob given to ImportPrivateKey; LoadPublicKey clears it.
        /// </summary>
        private byte[] _privateKeyBlob;
        private yprzc _algorithmDescriptor;
        private readonly pfxqi _keyFormatter;

        /// <summary>
        /// ExecutionAndPublication makes concurrent first callers share a single probe run, and the
        /// result is kept for all later calls.
        /// </summary>
        static wsqnd()
        {
            _algorithmSupportLookup = mmmph.nmxfl<xzdhc, dojck>(new Func<dojck, xzdhc>(DetermineAlgorithmSupport));
            _truncateSupported = new Lazy<bool>(CheckTruncateSupport, LazyThreadSafetyMode.ExecutionAndPublication);
            _tlsPrfSupported = new Lazy<bool>(CheckTlsPrfSupport, LazyThreadSafetyMode.ExecutionAndPublication);
            _nullKeyHandle = new kfisz.wihor();
        }

        /// <summary>
        /// Name, key size and formatter are copied out once; the descriptor itself is kept for the
        /// blob type names and the algorithm handle that generation and import use.
        /// </summary>
        protected wsqnd(yprzc algorithmDescriptor)
        {
            if (algorithmDescriptor == null)
                throw new ArgumentNullException("algorithmDescriptor");

            _algorithmDescriptor = algorithmDescriptor;
            _algorithmName = algorithmDescriptor.jodvw.Name;
            _keySize = algorithmDescriptor.hqsse.negeq.ulbti;
            _keyFormatter = algorithmDescriptor.hqsse.pyjhk;
        }

        public abstract bool SupportsSignatureParameters(beyft parameters);

        public yprzc AlgorithmDescriptor
        {
            get
            {
                CheckDisposed();
                return _algorithmDescriptor;
            }
            private set
            {
                CheckDisposed();
                _algorithmDescriptor = value;
            }
        }

        public virtual AsymmetricKeyAlgorithmId AlgorithmId
        {
            get
            {
                CheckDisposed();
                return AlgorithmDescriptor.tsxyb;
            }
        }

        public virtual string AlgorithmName
        {
            get
            {
                CheckDisposed();
                return _algorithmName;
            }
        }

        public virtual int KeySize
        {
            get
            {
                CheckDisposed();
                return _keySize;
            }
        }

        public virtual pfxqi KeyFormatter
        {
            get
            {
                CheckDisposed();
                return _keyFormatter;
            }
        }

        protected virtual bool HasPublicKey
        {
            get
            {
                CheckDisposed();
                return _hasPublicKey;
            }
            private set
            {
                CheckDisposed();
                _hasPublicKey = value;
            }
        }

        protected virtual bool HasPrivateKey
        {
            get
            {
                CheckDisposed();
                return _hasPrivateKey;
            }
            private set
            {
                CheckDisposed();
                _hasPrivateKey = value;
            }
        }

        protected virtual byte[] PrivateKeyBlob
        {
            get
            {
                CheckDisposed();
                return _privateKeyBlob;
            }
            set
            {
                CheckDisposed();
                _privateKeyBlob = value;
            }
        }

        /// <summary>
        /// Refused once any key exists, including one that EnsureKey generated implicitly.
        /// </summary>
        public virtual void ImportPublicKey(byte[] publicKey)
        {
            CheckDisposed();
            if (HasKey())
                ThrowKeyAlreadyPresent();

            LoadPublicKey(publicKey);
        }

        public virtual void ImportPrivateKey(byte[] privateKey)
        {
            CheckDisposed();
            if (HasKey())
                ThrowKeyAlreadyPresent();

            // The native import runs before the flags are set, and cloning means later changes to
            // the caller's array do not alter PrivateKeyBlob.
            ImportPrivateKeyBlob(privateKey);
            PrivateKeyBlob = (byte[])privateKey.Clone();
            MarkKeyPairPresent();
        }

        public virtual void ImportPrivateKeyInfo(PrivateKeyInfo privateKeyInfo)
        {
            CheckDisposed();
            // The formatter turns the structure into a private blob; the check for an existing key
            // then happens inside ImportPrivateKey.
            byte[] privateKey = KeyFormatter.ioshh(privateKeyInfo);
            ImportPrivateKey(privateKey);
        }

        public virtual bool IsEncryptionSupported(kicip parameters)
        {
            return false;
        }

        /// <summary>
        /// The flag is set after the handle is released; from then on, members that call
        /// CheckDisposed throw ObjectDisposedException.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            _disposed = true;
        }

        public virtual void ImportPublicKeyInfo(PublicKeyInfo publicKeyInfo)
        {
            CheckDisposed();
            if (HasKey())
                ThrowKeyAlreadyPresent();

            byte[] publicKey = KeyFormatter.wcuao(publicKeyInfo);
            LoadPublicKey(publicKey);
        }

        /// <summary>
        /// On an instance with no key, this generates a new key pair first, because
        /// ExportPublicKeyBlob calls EnsureKey.
        /// </summary>
        public virtual PublicKeyInfo GetPublicKeyInfo()
        {
            CheckDisposed();
            byte[] publicKey = ExportPublicKeyBlob();
            return KeyFormatter.szmed(publicKey);
        }

        /// <summary>
        /// Export goes through EnsurePrivateKey, so a public-only instance throws
        /// InvalidOperationException and an empty one generates a key pair.
        /// </summary>
        public virtual PrivateKeyInfo GetPrivateKeyInfo(bool flag)
        {
            CheckDisposed();
            byte[] privateKey = ExportPrivateKeyBlob();
            return KeyFormatter.igbnd(privateKey);
        }

        public virtual CspParameters GetCspParameters()
        {
            CheckDisposed();
            return null;
        }

        /// <summary>
        /// Puts the instance into public-only state: the stored private blob is dropped and
        /// HasPrivateKey is cleared.
        /// </summary>
        protected void LoadPublicKey(byte[] publicKey)
        {
            ImportPublicKeyBlob(publicKey);
            PrivateKeyBlob = null;
            HasPublicKey = true;
            HasPrivateKey = false;
        }

        protected virtual byte[] SignHash(byte[] hash, beyft signVerifyParameters)
        {
            if (hash == null)
                throw new ArgumentNullException("hash");
            if (signVerifyParameters == null)
                throw new ArgumentNullException("signVerifyParameters");

            EnsurePrivateKey();
            // The padding wrapper owns any native padding structure and frees it only after both
            // native calls in the block.
            using (exzzz padding = CreatePaddingInfo(signVerifyParameters))
            {
                int size;
                // The first call passes a null buffer to learn the signature size; the second
                // fills an array of exactly that size.
                kfisz.lpnbs(kfisz.BCryptSignHash(_keyHandle, padding.PaddingInfo, hash, hash.Length, null, 0, out size, padding.Flags));
                byte[] signature = new byte[size];
                kfisz.lpnbs(kfisz.BCryptSignHash(_keyHandle, padding.PaddingInfo, hash, hash.Length, signature, signature.Length, out size, padding.Flags));
                return signature;
            }
        }

        protected virtual bool VerifyHash(byte[] hash, byte[] signature, beyft signVerifyParameters)
        {
            if (hash == null)
                throw new ArgumentNullException("hash");
            if (signature == null)
                throw new ArgumentNullException("signature");
            if (signVerifyParameters == null)
                throw new ArgumentNullException("signVerifyParameters");

            // Verification needs only some key, so on a fresh instance this generates a pair
            // rather than failing.
            EnsureKey();
            using (exzzz padding = CreatePaddingInfo(signVerifyParameters))
            {
                uint status = kfisz.BCryptVerifySignature(_keyHandle, padding.PaddingInfo, hash, hash.Length, signature, signature.Length, padding.Flags);
                // Both listed statuses give false; any other status goes to kfisz.lpnbs before
                // true is returned.
                if (status == StatusInvalidSignature)
                    return false;
                if (status == StatusInvalidParameter)
                    return false;

                kfisz.lpnbs(status);
                return true;
            }
        }

        protected virtual byte[] ExportPrivateKeyBlob()
        {
            return ExportPrivateKeyBlobCore();
        }

        protected virtual byte[] ExportPublicKeyBlob()
        {
            EnsureKey();
            uint size;
            kfisz.lpnbs(kfisz.BCryptExportKey(_keyHandle, _nullKeyHandle, GetPublicExportBlobType(), null, 0u, out size, 0u));
            byte[] blob = new byte[size];
            kfisz.lpnbs(kfisz.BCryptExportKey(_keyHandle, _nullKeyHandle, GetPublicExportBlobType(), blob, size, out size, 0u));
            return blob;
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the disposing path releases the handle; a handle moved out by
            // CreateKeyMaterialDeriver is null here and is skipped.
            if (disposing && _keyHandle != null)
                _keyHandle.Dispose();
        }

        protected virtual void GenerateKeyPair(object parameters = null)
        {
            // Properties can only be set on an unfinalized key, so the SetKeyPairProperties hook
            // runs between generation and BCryptFinalizeKeyPair.
            kfisz.lpnbs(kfisz.BCryptGenerateKeyPair((kfisz.pulfo)_algorithmDescriptor.kbqtz, out _keyHandle, KeySize, 0u));
            SetKeyPairProperties(_keyHandle, parameters);
            kfisz.lpnbs(kfisz.BCryptFinalizeKeyPair(_keyHandle, 0u));
            MarkKeyPairPresent();
        }

        /// <summary>
        /// Empty hook for subclasses; parameters is whatever was passed to GenerateKeyPair, and it
        /// is null when reached through EnsureKey.
        /// </summary>
        protected virtual void SetKeyPairProperties(kfisz.wihor keyHandle, object parameters)
        {
        }

        protected virtual KeyMaterialDeriver CreateKeyMaterialDeriver(byte[] otherRawPublicKey)
        {
            if (otherRawPublicKey == null)
                throw new ArgumentNullException("otherRawPublicKey");

            // Key agreement needs the private half, and ConvertOtherPublicKey throws in this base
            // class unless overridden.
            EnsurePrivateKey();
            byte[] otherPublicKey = ConvertOtherPublicKey(otherRawPublicKey);
            kfisz.wihor otherKeyHandle;
            // The temporary instance imports the peer key, then its handle is taken and its field
            // nulled, so disposing the temporary leaves that handle open for the ivwhb deriver,
            // which receives both handles.
            using (wsqnd otherKey = AlgorithmDescriptor.vavxj())
            {
                otherKey.ImportPublicKey(otherPublicKey);
                otherKeyHandle = otherKey._keyHandle;
                otherKey._keyHandle = null;
            }
            return new ivwhb(_keyHandle, otherKeyHandle);
        }

        protected virtual byte[] Encrypt(byte[] rgb, kicip parameters)
        {
            if (rgb == null)
                throw new ArgumentNullException("rgb");
            // Empty input returns a new empty array before the key is touched, so no key pair is
            // generated for it.
            if (rgb.Length == 0)
                return new byte[0];

            kfisz.ldklu operation = new kfisz.ldklu(kfisz.BCryptEncrypt);
            return Transform(rgb, parameters, operation);
        }

        protected byte[] Decrypt(byte[] rgb, kicip parameters)
        {
            if (rgb == null)
                throw new ArgumentNullException("rgb");
            if (rgb.Length == 0)
                return new byte[0];

            kfisz.ldklu operation = new kfisz.ldklu(kfisz.BCryptDecrypt);
            return Transform(rgb, parameters, operation);
        }

        protected virtual void ImportPrivateKeyBlob(byte[] privateKey)
        {
            kfisz.lpnbs(kfisz.BCryptImportKeyPair((kfisz.pulfo)_algorithmDescriptor.kbqtz, _nullKeyHandle, GetPrivateImportBlobType(), out _keyHandle, privateKey, privateKey.Length, 0u));
        }

        private byte[] Transform(byte[] input, kicip parameters, kfisz.ldklu operation)
        {
            // SHA-224 in abhin is refused before the padding is chosen, so this applies to PKCS1
            // requests as well as OAEP ones.
            if (parameters.abhin == HashingAlgorithmId.SHA224)
                throw new CryptographicException("RSA/OAEP with SHA-224 is not supported for this key.");

            bool useOaep = parameters.mpyfk == xunbn.crxwj;
            woqyb oaepInfo;
            if (useOaep)
            {
                // OAEP is accepted only when gkggc equals abhin; the woqyb info is then built from
                // abhin and nhefp.
                if (parameters.gkggc != parameters.abhin)
                    throw new CryptographicException("RSA/OAEP with mismatched hash algorithms is not supported for this key.");

                oaepInfo = new woqyb(parameters.abhin, parameters.nhefp);
            }
            else
            {
                oaepInfo = null;
            }

            byte[] output;
            // A using statement over a null oaepInfo is allowed and does nothing when the block
            // ends.
            using (oaepInfo)
            {
                // Without OAEP, a zero pointer is passed as padding info together with the PKCS1
                // flag.
                kfisz.clclg paddingInfo = oaepInfo != null ? (kfisz.clclg)oaepInfo : new kfisz.clclg(IntPtr.Zero);
                uint flags = useOaep ? PadOaep : PadPkcs1;
                int size;
                kfisz.lpnbs(operation(_keyHandle, input, input.Length, paddingInfo, null, 0, null, 0, out size, flags));
                output = new byte[size];
                kfisz.lpnbs(operation(_keyHandle, input, input.Length, paddingInfo, null, 0, output, size, out size, flags));
                // The second call can report fewer bytes than the first size query, for example
                // when decrypted data is shorter than the estimate, so the array is trimmed to the
                // reported length.
                if (size < output.Length)
                    Array.Resize(ref output, size);
            }
            return output;
        }

        protected virtual void ImportPublicKeyBlob(byte[] publicKey)
        {
            kfisz.lpnbs(kfisz.BCryptImportKeyPair((kfisz.pulfo)_algorithmDescriptor.kbqtz, _nullKeyHandle, GetPublicImportBlobType(), out _keyHandle, publicKey, publicKey.Length, 0u));
        }

        /// <summary>
        /// Returns at once when a private key is present; otherwise EnsureKey may generate a full
        /// pair, and only an instance holding just a public key reaches the throw.
        /// </summary>
        protected virtual void EnsurePrivateKey()
        {
            if (HasKey() && HasPrivateKey)
                return;

            EnsureKey();
            if (!HasPrivateKey)
                throw new InvalidOperationException("Private key not available.");
        }

        /// <summary>
        /// Lazy creation point: any operation that calls this on an instance without a key gets a
        /// newly generated pair.
        /// </summary>
        protected virtual void EnsureKey()
        {
            CheckDisposed();
            if (HasKey())
                return;

            GenerateKeyPair(null);
        }

        protected virtual bool HasKey()
        {
            CheckDisposed();
            return HasPublicKey || HasPrivateKey;
        }

        protected virtual void CheckDisposed()
        {
            if (_disposed)
                throw new ObjectDisposedException(GetType().FullName);
        }

        internal static xzdhc GetAlgorithmSupport(string name)
        {
            // The FIPS setting is read on each call and becomes part of the lookup key.
            dojck key = new dojck(name, CryptoHelper.UseFipsAlgorithmsOnly);
            return _algorithmSupportLookup(key);
        }

        internal static bool IsTruncateSupported()
        {
            return _truncateSupported.Value;
        }

        internal static bool IsTlsPrfSupported()
        {
            return _tlsPrfSupported.Value;
        }

        protected static void ThrowKeyAlreadyPresent()
        {
            throw new InvalidOperationException("Key already present.");
        }

        private string GetPrivateExportBlobType()
        {
            return AlgorithmDescriptor.hqsse.ayobt;
        }

        private string GetPrivateImportBlobType()
        {
            return AlgorithmDescriptor.hqsse.czhta;
        }

        private void MarkKeyPairPresent()
        {
            HasPublicKey = true;
            HasPrivateKey = true;
        }

        private string GetPublicExportBlobType()
        {
            return AlgorithmDescriptor.hqsse.xcnqs;
        }

        private string GetPublicImportBlobType()
        {
            return AlgorithmDescriptor.hqsse.axigk;
        }

        private byte[] ExportPrivateKeyBlobCore()
        {
            EnsurePrivateKey();
            uint size;
            kfisz.lpnbs(kfisz.BCryptExportKey(_keyHandle, _nullKeyHandle, GetPrivateExportBlobType(), null, 0u, out size, 0u));
            byte[] blob = new byte[size];
            kfisz.lpnbs(kfisz.BCryptExportKey(_keyHandle, _nullKeyHandle, GetPrivateExportBlobType(), blob, size, out size, 0u));
            return blob;
        }

        private exzzz CreatePaddingInfo(beyft parameters)
        {
            // The choice follows gwreh. hbdci gives no padding info and flag 0, pnqjf gives PKCS1
            // info for qrexf, and any other value is handled as PSS, which requires qrexf to equal
            // rqyjp and uses vncnd.
            if (parameters.gwreh == mwxye.hbdci)
                return new exzzz(null, IntPtr.Zero, 0u);

            // Checked after the hbdci case but before the PKCS1 case, so SHA-224 is refused for
            // both PKCS1 and PSS signatures.
            if (parameters.qrexf == SignatureHashAlgorithm.SHA224)
                throw new CryptographicException("RSA/PSS with SHA-224 is not supported for this key.");

            if (parameters.gwreh == mwxye.pnqjf)
            {
                pfzhh pkcs1Info = new pfzhh(parameters.qrexf);
                return new exzzz(pkcs1Info, pkcs1Info.ofkmh(), PadPkcs1);
            }

            if (parameters.qrexf != parameters.rqyjp)
                throw new CryptographicException("RSA/PSS with mismatched hash algorithms is not supported for this key.");

            xvoha pssInfo = new xvoha(parameters.qrexf, parameters.vncnd);
            return new exzzz(pssInfo, pssInfo.vurnz(), PadPss);
        }

        private static xzdhc DetermineAlgorithmSupport(dojck key)
        {
            // Results in order: flhef when CryptoHelper.dhlso is false or the name has no
            // descriptor, jevba for names starting with "ecdh-" when the TRUNCATE probe fails, and
            // omefq otherwise.
            if (!CryptoHelper.dhlso)
                return xzdhc.flhef;

            string name = key.Name;
            if (yprzc.wqwli(name, false) == null)
                return xzdhc.flhef;

            if (name.StartsWith("ecdh-", StringComparison.Ordinal) && !IsTruncateSupported())
                return xzdhc.jevba;

            return xzdhc.omefq;
        }

        private static bool CheckTruncateSupport()
        {
            return IsKeyDerivationSupported(new KeyDerivationParameters { KeyDerivationFunction = "TRUNCATE" });
        }

        private static bool CheckTlsPrfSupport()
        {
            // Probes TLS_PRF with SHA-256, the ASCII label shown and 32 fresh random bytes from
            // CryptoHelper.
            return IsKeyDerivationSupported(new KeyDerivationParameters
            {
                KeyDerivationFunction = "TLS_PRF",
                xvzlz = 771,
                HashAlgorithm = HashingAlgorithmId.SHA256,
                uqmvk = Rebex.EncodingTools.ASCII.GetBytes("extended master secret"),
                ogjhu = CryptoHelper.GetRandomBytes(32)
            });
        }

        /// <summary>
        /// Performs a real key agreement between two new keys for the "ecdh-sha2-nistp256"
        /// descriptor, followed by one derivation with the given parameters. A missing descriptor,
        /// or a CryptographicException anywhere in the attempt, counts as unsupported.
        /// </summary>
        private static bool IsKeyDerivationSupported(KeyDerivationParameters parameters)
        {
            yprzc descriptor = yprzc.wqwli("ecdh-sha2-nistp256", false);
            if (descriptor == null)
                return false;

            try
            {
                using (oiwur localKey = new oiwur(descriptor))
                using (oiwur remoteKey = new oiwur(descriptor))
                {
                    byte[] remotePublicKey = remoteKey.GetPublicKeyInfo().ToBytes();
                    using (KeyMaterialDeriver deriver = localKey.yvzxq(remotePublicKey))
                    {
                        deriver.DeriveKeyMaterial(parameters);
                        return true;
                    }
                }
            }
            catch (CryptographicException)
            {
                return false;
            }
        }

        protected virtual byte[] DeriveRawSecret(byte[] otherRawPublicKey)
        {
            // Returns null when TRUNCATE derivation is unavailable; otherwise the derived bytes
            // are reversed in place before being returned.
            if (!IsTruncateSupported())
                return null;

            using (KeyMaterialDeriver deriver = CreateKeyMaterialDeriver(otherRawPublicKey))
            {
                KeyDerivationParameters parameters = new KeyDerivationParameters { KeyDerivationFunction = "TRUNCATE" };
                byte[] secret = deriver.DeriveKeyMaterial(parameters);
                Array.Reverse(secret);
                return secret;
            }
        }

        protected virtual byte[] ConvertOtherPublicKey(byte[] otherRawPublicKey)
        {
            // CreateKeyMaterialDeriver calls this, so a subclass that offers key agreement has to
            // override it.
            throw new CryptographicException("Key derivation is not supported by this algorithm.");
        }

        /// <summary>
        /// Lookup key for _algorithmSupportLookup; equality compares the name ordinally and also
        /// compares the FIPS flag.
        /// </summary>
        private class dojck : IEquatable<dojck>
        {
            private string _name;
            private bool _fipsAlgorithmsOnly;

            public dojck(string name, bool fipsAlgorithmsOnly)
            {
                Name = name;
                FipsAlgorithmsOnly = fipsAlgorithmsOnly;
            }

            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }

            public bool FipsAlgorithmsOnly
            {
                get { return _fipsAlgorithmsOnly; }
                set { _fipsAlgorithmsOnly = value; }
            }

            public bool Equals(dojck other)
            {
                if (other == null)
                    return false;
                if (ReferenceEquals(this, other))
                    return true;
                return string.Equals(Name, other.Name)
                    && FipsAlgorithmsOnly == other.FipsAlgorithmsOnly;
            }

            public override bool Equals(object obj)
            {
                if (obj == null)
                    return false;
                if (ReferenceEquals(this, obj))
                    return true;
                if (obj.GetType() != GetType())
                    return false;
                return Equals((dojck)obj);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // Multiplies the name hash (0 for a null name) by 397 and XORs in the flag's
                    // hash; unchecked lets the multiplication wrap instead of throwing in a
                    // checked build.
                    return ((Name != null ? Name.GetHashCode() : 0) * 397) ^ FipsAlgorithmsOnly.GetHashCode();
                }
            }

            public static bool operator ==(dojck left, dojck right)
            {
                // Static object.Equals handles nulls before calling the overridden Equals, so two
                // null keys compare equal.
                return Equals(left, right);
            }

            public static bool operator !=(dojck left, dojck right)
            {
                return !Equals(left, right);
            }
        }

        /// <summary>
        /// Pairs a native padding pointer and its flags with the object that owns the memory behind
        /// that pointer, so it must stay undisposed until every native call using PaddingInfo has
        /// returned.
        /// </summary>
        private class exzzz : IDisposable
        {
            private uint _flags;
            private IntPtr _paddingInfo;
            private IDisposable _paddingInfoOwner;

            public exzzz(
                IDisposable paddingInfoOwner,
                IntPtr paddingInfo,
                uint flags)
            {
                _paddingInfoOwner = paddingInfoOwner;
                _paddingInfo = paddingInfo;
                _flags = flags;
            }

            public uint Flags
            {
                get { return _flags; }
                private set { _flags = value; }
            }

            public IntPtr PaddingInfo
            {
                get { return _paddingInfo; }
                private set { _paddingInfo = value; }
            }

            private IDisposable PaddingInfoOwner
            {
                get { return _paddingInfoOwner; }
                set { _paddingInfoOwner = value; }
            }

            public void Dispose()
            {
                // With no owner, as in the hbdci case, there is nothing to free and the zero
                // pointer stays as it is.
                if (PaddingInfoOwner != null)
                {
                    PaddingInfoOwner.Dispose();
                    PaddingInfoOwner = null;
                    PaddingInfo = IntPtr.Zero;
                }
            }
        }
    }
}
