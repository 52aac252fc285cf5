/*
 * Represents a named TLS signature scheme with an optional TLS 1.2 code and an optional TLS 1.3
 * code, and derives from them whether the scheme can be used in each version. The constructor
 * computes the availability flags from what HashingAlgorithm and AsymmetricKeyAlgorithm report,
 * and hsqad recomputes them for every predefined instance. The predefined instances are static
 * fields created at type initialization; the public properties and the preference listing read
 * them. Equality and hashing use only the name, ignoring case, so a scheme built from a name
 * equals the predefined scheme with that name.
 */
using galnovex;
using Rebex.Internal;
using Rebex.Security.Cryptography;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Rebex.Net
{
    /// <summary>
    /// Defines TLS signature schemes supported by <see cref="NetworkSecurityOptions"/>.
    /// </summary>
    public sealed class TlsSignatureScheme : IEquatable<TlsSignatureScheme>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TlsSignatureScheme"/> class.
        /// </summary>
        /// <param name="name">The name of TLS signature scheme.</param>
        public TlsSignatureScheme(string name)
            : this(name, TlsHandshakeBuilder.TlsSignatureSchemeFromName(name), TlsExtensionBuilder.TlsSignatureSchemeTlsNextFromName(name))
        {
        }

        /// <summary>
        /// At least one of the two codes must be present, so a name that neither builder recognizes
        /// arrives with both empty and is rejected. Availability is computed once here and stays
        /// fixed until RecomputeAvailability runs.
        /// </summary>
        internal TlsSignatureScheme(string name, rhmoy<TlsSignatureScheme12> encodedValue12, rhmoy<TlsSignatureScheme13> encodedValue13)
        {
            if (encodedValue12.NoValue && encodedValue13.NoValue)
            {
                throw new ArgumentException("name");
            }

            Name = name;
            EncodedValue12 = encodedValue12;
            EncodedValue13 = encodedValue13;
            // Must come after the three assignments above, because the availability checks read
            // Name's codes.
            InitializeProperties();
        }

        /// <summary>
        /// Gets the name of TLS signature scheme.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets a value that indicates whether the signature scheme is available in TLS 1.3.
        /// </summary>
        public bool IsAvailableInTLS13 { get; private set; }

        /// <summary>
        /// Gets a value that indicates whether the signature scheme is available in TLS 1.2.
        /// </summary>
        public bool IsAvailableInTLS12 { get; private set; }

        /// <summary>
        /// True only when a TLS 1.2 code exists and its low byte is 0x01. It is set together with
        /// the other flags in InitializeProperties.
        /// </summary>
        internal bool IsAvailableInTLS12WithRsa { get; private set; }

        /// <summary>
        /// Empty for the RSA-PSS schemes and ed448, which are built without a TLS 1.2 code.
        /// </summary>
        internal rhmoy<TlsSignatureScheme12> EncodedValue12 { get; private set; }

        /// <summary>
        /// Among the predefined schemes, only dsa_sha1 has this empty.
        /// </summary>
        internal rhmoy<TlsSignatureScheme13> EncodedValue13 { get; private set; }

        /// <summary>
        /// The TLS 1.2 code as the engine's key type; none when the scheme has no TLS 1.2 code.
        /// </summary>
        internal rhmoy<owfjk> bcucl
        {
            // The enum-to-enum cast keeps the numeric code unchanged.
            get { return EncodedValue12.HasValue ? new rhmoy<owfjk>((owfjk)EncodedValue12.Value()) : rhmoy<owfjk>.tlfzp; }
        }

        /// <summary>
        /// The TLS 1.3 code as the engine's scheme type; none when the scheme has no TLS 1.3 code.
        /// </summary>
        internal rhmoy<jhjqd> jdymg
        {
            get { return EncodedValue13.HasValue ? new rhmoy<jhjqd>((jhjqd)EncodedValue13.Value()) : rhmoy<jhjqd>.tlfzp; }
        }

        /// <summary>
        /// Gets the RSA PKCS #1 v1.5 with SHA-256.
        /// </summary>
        public static TlsSignatureScheme Rsa_pkcs1_sha256 => s_rsa_pkcs1_sha256;

        /// <summary>
        /// Gets the RSA PKCS #1 v1.5 with SHA-384.
        /// </summary>
        public static TlsSignatureScheme Rsa_pkcs1_sha384 => s_rsa_pkcs1_sha384;

        /// <summary>
        /// Gets the RSA PKCS #1 v1.5 with SHA-512.
        /// </summary>
        public static TlsSignatureScheme Rsa_pkcs1_sha512 => s_rsa_pkcs1_sha512;

        /// <summary>
        /// Gets the ECDSA NIST P-256 with SHA-256.
        /// </summary>
        public static TlsSignatureScheme Ecdsa_secp256r1_sha256 => s_ecdsa_secp256r1_sha256;

        /// <summary>
        /// Gets the ECDSA NIST P-384 with SHA-384.
        /// </summary>
        public static TlsSignatureScheme Ecdsa_secp384r1_sha384 => s_ecdsa_secp384r1_sha384;

        /// <summary>
        /// Gets the ECDSA NIST P-521 with SHA-512.
        /// </summary>
        public static TlsSignatureScheme Ecdsa_secp521r1_sha512 => s_ecdsa_secp521r1_sha512;

        /// <summary>
        /// Gets the RSA-PSS-RSAE with SHA-256.
        /// </summary>
        public static TlsSignatureScheme Rsa_pss_rsae_sha256 => s_rsa_pss_rsae_sha256;

        /// <summary>
        /// Gets the RSA-PSS-RSAE with SHA-384.
        /// </summary>
        public static TlsSignatureScheme Rsa_pss_rsae_sha384 => s_rsa_pss_rsae_sha384;

        /// <summary>
        /// Gets the RSA-PSS-RSAE with SHA-512.
        /// </summary>
        public static TlsSignatureScheme Rsa_pss_rsae_sha512 => s_rsa_pss_rsae_sha512;

        /// <summary>
        /// Gets the Ed25519.
        /// </summary>
        public static TlsSignatureScheme Ed25519 => s_ed25519;

        /// <summary>
        /// Internal, like eqwth, yppfo and krqca, yet the preference listing and hsqad both include
        /// it.
        /// </summary>
        internal static TlsSignatureScheme Ed448 => s_ed448;

        internal static TlsSignatureScheme eqwth => s_rsa_pss_pss_sha256;

        internal static TlsSignatureScheme yppfo => s_rsa_pss_pss_sha384;

        internal static TlsSignatureScheme krqca => s_rsa_pss_pss_sha512;

        /// <summary>
        /// Gets the RSA PKCS #1 v1.5 with SHA-1.
        /// </summary>
        public static TlsSignatureScheme Rsa_pkcs1_sha1 => s_rsa_pkcs1_sha1;

        /// <summary>
        /// Gets the ECDSA with SHA-1.
        /// </summary>
        public static TlsSignatureScheme Ecdsa_sha1 => s_ecdsa_sha1;

        /// <summary>
        /// Gets the DSA with SHA-1.
        /// </summary>
        public static TlsSignatureScheme Dsa_sha1 => s_dsa_sha1; /* NOTE: DSA is forbidden in TLS 1.3 so there is no TLS 1.3 encoding */

        /// <summary>
        /// Re-runs the same three checks as the constructor. The name and the codes stay as they
        /// were.
        /// </summary>
        internal void RecomputeAvailability()
        {
            InitializeProperties();
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        public bool Equals(TlsSignatureScheme other)
        {
            if (other == null)
                return false;

            // The class does not overload ==, so this is a reference check that skips the name
            // comparison.
            if (this == other)
                return true;

            // Because only the name counts, two separately built instances are equal even though
            // each computed its own availability flags.
            return String.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>        
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (this == obj)
                return true;

            // An exact type match. Since the class is sealed, this only filters out objects of
            // other types.
            if (obj.GetType() != GetType())
                return false;

            return Equals((TlsSignatureScheme)obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            if (Name == null)
                return 0;

            // Uses the same case-insensitive comparer as Equals, so equal schemes hash alike.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Name);
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString()
        {
            return String.Format("Name: {0}", Name);
        }

        /// <summary>
        /// Yields the predefined schemes in this fixed order, filtered only by IsAvailableInTLS13.
        /// The iterator reads the flags when it is enumerated, so it reflects the latest hsqad.
        /// GetAvailabilityInTLS13 makes eqwth, yppfo, krqca and Ed448 always false, and Dsa_sha1
        /// has no TLS 1.3 code, so none of these is ever yielded. The ECDSA and Ed25519 entries
        /// depend on runtime support.
        /// </summary>
        internal static IEnumerable<TlsSignatureScheme> GetMixedListInClientHelloPreferenceOrder()
        {
            if (Rsa_pkcs1_sha256.IsAvailableInTLS13)
                yield return Rsa_pkcs1_sha256;
            if (Rsa_pkcs1_sha384.IsAvailableInTLS13)
                yield return Rsa_pkcs1_sha384;
            if (Rsa_pkcs1_sha512.IsAvailableInTLS13)
                yield return Rsa_pkcs1_sha512;
            if (Ecdsa_secp256r1_sha256.IsAvailableInTLS13)
                yield return Ecdsa_secp256r1_sha256;
            if (Ecdsa_secp384r1_sha384.IsAvailableInTLS13)
                yield return Ecdsa_secp384r1_sha384;
            if (Ecdsa_secp521r1_sha512.IsAvailableInTLS13)
                yield return Ecdsa_secp521r1_sha512;
            if (Rsa_pss_rsae_sha256.IsAvailableInTLS13)
                yield return Rsa_pss_rsae_sha256;
            if (Rsa_pss_rsae_sha384.IsAvailableInTLS13)
                yield return Rsa_pss_rsae_sha384;
            if (Rsa_pss_rsae_sha512.IsAvailableInTLS13)
                yield return Rsa_pss_rsae_sha512;
            if (eqwth.IsAvailableInTLS13)
                yield return eqwth;
            if (yppfo.IsAvailableInTLS13)
                yield return yppfo;
            if (krqca.IsAvailableInTLS13)
                yield return krqca;
            if (Rsa_pkcs1_sha1.IsAvailableInTLS13)
                yield return Rsa_pkcs1_sha1;
            if (Ed25519.IsAvailableInTLS13)
                yield return Ed25519;
            if (Ed448.IsAvailableInTLS13)
                yield return Ed448;
            if (Ecdsa_sha1.IsAvailableInTLS13)
                yield return Ecdsa_sha1;
            if (Dsa_sha1.IsAvailableInTLS13)
                yield return Dsa_sha1;
        }

        /// <summary>
        /// Order does not matter, because each check reads only the codes and the external support
        /// queries, not the other flags.
        /// </summary>
        private void InitializeProperties()
        {
            IsAvailableInTLS13 = GetAvailabilityInTLS13();
            IsAvailableInTLS12 = GetAvailabilityInTLS12();
            IsAvailableInTLS12WithRsa = GetAvailabilityInTLS12WithRsa();
        }

        /// <summary>
        /// Looks only at the TLS 1.2 code; the TLS 1.3 code plays no part.
        /// </summary>
        private bool GetAvailabilityInTLS12WithRsa()
        {
            if (EncodedValue12.HasValue)
            {
                // Keeps the low byte, the signature algorithm. For example, 0x0401 gives true and
                // 0x0203 gives false.
                return ((ushort)EncodedValue12.Value() & 0x00FF) == 0x0001;
            }
            return false;
        }

        /// <summary>
        /// Decides by the hash that each scheme needs. The SHA-256, SHA-384 and SHA-512 schemes
        /// follow HashingAlgorithm.IsSupported for their hash, ed25519 follows SHA-512, ed448 is
        /// always false, and the three SHA-1 schemes are true without any check.
        /// </summary>
        private bool GetAvailabilityInTLS12()
        {
            rhmoy<TlsSignatureScheme12> encodedValue12 = EncodedValue12;
            if (encodedValue12.NoValue)
            {
                return false;
            }

            // All three hashes are queried up front, whichever case is taken.
            bool isSha256Supported = HashingAlgorithm.IsSupported(HashingAlgorithmId.SHA256);
            bool isSha384Supported = HashingAlgorithm.IsSupported(HashingAlgorithmId.SHA384);
            bool isSha512Supported = HashingAlgorithm.IsSupported(HashingAlgorithmId.SHA512);

            switch (encodedValue12.Value())
            {
                case TlsSignatureScheme12.Rsa_pkcs1_sha256:
                    return isSha256Supported;
                case TlsSignatureScheme12.Rsa_pkcs1_sha384:
                    return isSha384Supported;
                case TlsSignatureScheme12.Rsa_pkcs1_sha512:
                    return isSha512Supported;
                case TlsSignatureScheme12.Ecdsa_secp256r1_sha256:
                    return isSha256Supported;
                case TlsSignatureScheme12.Ecdsa_secp384r1_sha384:
                    return isSha384Supported;
                case TlsSignatureScheme12.Ecdsa_secp521r1_sha512:
                    return isSha512Supported;
                case TlsSignatureScheme12.Ed25519:
                    // This path gates ed25519 on SHA-512 support only, while the TLS 1.3 path asks
                    // for EdDsa key support instead.
                    return isSha512Supported;
                case TlsSignatureScheme12.Ed448:
                    return false;
                case TlsSignatureScheme12.Rsa_pkcs1_sha1:
                case TlsSignatureScheme12.Ecdsa_sha1:
                case TlsSignatureScheme12.Dsa_sha1:
                    return true;
                // Any other TLS 1.2 code counts as unavailable.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Unlike the TLS 1.2 path, this path accepts the RSA and SHA-1 schemes without any runtime
        /// check. The ECDSA curves and ed25519 ask AsymmetricKeyAlgorithm whether the key algorithm
        /// is supported for the curve identified by each OID.
        /// </summary>
        private bool GetAvailabilityInTLS13()
        {
            if (EncodedValue13.NoValue)
            {
                return false;
            }

            switch (EncodedValue13.Value())
            {
                case TlsSignatureScheme13.rsa_pkcs1_sha256:
                case TlsSignatureScheme13.rsa_pkcs1_sha384:
                case TlsSignatureScheme13.rsa_pkcs1_sha512:
                case TlsSignatureScheme13.rsa_pss_rsae_sha256:
                case TlsSignatureScheme13.rsa_pss_rsae_sha384:
                case TlsSignatureScheme13.rsa_pss_rsae_sha512:
                case TlsSignatureScheme13.rsa_pkcs1_sha1:
                case TlsSignatureScheme13.ecdsa_sha1:
                    return true;

                case TlsSignatureScheme13.ecdsa_secp256r1_sha256:
                    // Only an exact AlgorithmSupport.Supported counts; any other result makes the
                    // scheme unavailable.
                    return AsymmetricKeyAlgorithm.CheckSupport(AsymmetricKeyAlgorithmId.ECDsa, "1.2.840.10045.3.1.7", 0) == AlgorithmSupport.Supported;

                case TlsSignatureScheme13.ecdsa_secp384r1_sha384:
                    return AsymmetricKeyAlgorithm.CheckSupport(AsymmetricKeyAlgorithmId.ECDsa, "1.3.132.0.34", 0) == AlgorithmSupport.Supported;

                case TlsSignatureScheme13.ecdsa_secp521r1_sha512:
                    return AsymmetricKeyAlgorithm.CheckSupport(AsymmetricKeyAlgorithmId.ECDsa, "1.3.132.0.35", 0) == AlgorithmSupport.Supported;

                case TlsSignatureScheme13.ed25519:
                    return AsymmetricKeyAlgorithm.CheckSupport(AsymmetricKeyAlgorithmId.EdDsa, "1.3.101.112", 0) == AlgorithmSupport.Supported;

                // These are never reported as available for TLS 1.3, whatever the runtime
                // supports.
                case TlsSignatureScheme13.ed448:
                case TlsSignatureScheme13.rsa_pss_pss_sha256:
                case TlsSignatureScheme13.rsa_pss_pss_sha384:
                case TlsSignatureScheme13.rsa_pss_pss_sha512:
                    return false;

                // private_use and any unlisted code are unavailable.
                case TlsSignatureScheme13.private_use:
                default:
                    return false;
            }
        }

        /// <summary>
        /// Refreshes the flags of all 17 predefined instances, which are the 17 static fields
        /// declared below. Instances created through the public constructor are not touched and
        /// keep the flags from their own construction.
        /// </summary>
        internal static void hsqad()
        {
            s_rsa_pkcs1_sha256.RecomputeAvailability();
            s_rsa_pkcs1_sha384.RecomputeAvailability();
            s_rsa_pkcs1_sha512.RecomputeAvailability();
            s_ecdsa_secp256r1_sha256.RecomputeAvailability();
            s_ecdsa_secp384r1_sha384.RecomputeAvailability();
            s_ecdsa_secp521r1_sha512.RecomputeAvailability();
            s_rsa_pss_rsae_sha256.RecomputeAvailability();
            s_rsa_pss_rsae_sha384.RecomputeAvailability();
            s_rsa_pss_rsae_sha512.RecomputeAvailability();
            s_rsa_pss_pss_sha256.RecomputeAvailability();
            s_rsa_pss_pss_sha384.RecomputeAvailability();
            s_rsa_pss_pss_sha512.RecomputeAvailability();
            s_rsa_pkcs1_sha1.RecomputeAvailability();
            s_ed25519.RecomputeAvailability();
            s_ed448.RecomputeAvailability();
            s_ecdsa_sha1.RecomputeAvailability();
            s_dsa_sha1.RecomputeAvailability();
        }

        /// <summary>
        /// Bare enum values are passed where rhmoy parameters are expected, so each one converts
        /// into a present code.
        /// </summary>
        private static readonly TlsSignatureScheme s_rsa_pkcs1_sha256 =
            new TlsSignatureScheme("rsa_pkcs1_sha256", TlsSignatureScheme12.Rsa_pkcs1_sha256, TlsSignatureScheme13.rsa_pkcs1_sha256);
        private static readonly TlsSignatureScheme s_rsa_pkcs1_sha384 =
            new TlsSignatureScheme("rsa_pkcs1_sha384", TlsSignatureScheme12.Rsa_pkcs1_sha384, TlsSignatureScheme13.rsa_pkcs1_sha384);
        private static readonly TlsSignatureScheme s_rsa_pkcs1_sha512 =
            new TlsSignatureScheme("rsa_pkcs1_sha512", TlsSignatureScheme12.Rsa_pkcs1_sha512, TlsSignatureScheme13.rsa_pkcs1_sha512);
        private static readonly TlsSignatureScheme s_ecdsa_secp256r1_sha256 =
            new TlsSignatureScheme("ecdsa_secp256r1_sha256", TlsSignatureScheme12.Ecdsa_secp256r1_sha256, TlsSignatureScheme13.ecdsa_secp256r1_sha256);
        private static readonly TlsSignatureScheme s_ecdsa_secp384r1_sha384 =
            new TlsSignatureScheme("ecdsa_secp384r1_sha384", TlsSignatureScheme12.Ecdsa_secp384r1_sha384, TlsSignatureScheme13.ecdsa_secp384r1_sha384);
        private static readonly TlsSignatureScheme s_ecdsa_secp521r1_sha512 =
            new TlsSignatureScheme("ecdsa_secp521r1_sha512", TlsSignatureScheme12.Ecdsa_secp521r1_sha512, TlsSignatureScheme13.ecdsa_secp521r1_sha512);
        /// <summary>
        /// The RSA-PSS and ed448 schemes pass tlfzp for TLS 1.2. EncodedValue12 is therefore empty,
        /// bcucl gives no code, and IsAvailableInTLS12 and IsAvailableInTLS12WithRsa are false.
        /// </summary>
        private static readonly TlsSignatureScheme s_rsa_pss_rsae_sha256 =
            new TlsSignatureScheme("rsa_pss_rsae_sha256", rhmoy<TlsSignatureScheme12>.tlfzp, TlsSignatureScheme13.rsa_pss_rsae_sha256);
        private static readonly TlsSignatureScheme s_rsa_pss_rsae_sha384 =
            new TlsSignatureScheme("rsa_pss_rsae_sha384", rhmoy<TlsSignatureScheme12>.tlfzp, TlsSignatureScheme13.rsa_pss_rsae_sha384);
        private static readonly TlsSignatureScheme s_rsa_pss_rsae_sha512 =
            new TlsSignatureScheme("rsa_pss_rsae_sha512", rhmoy<TlsSignatureScheme12>.tlfzp, TlsSignatureScheme13.rsa_pss_rsae_sha512);
        private static readonly TlsSignatureScheme s_rsa_pss_pss_sha256 =
            new TlsSignatureScheme("rsa_pss_pss_sha256", rhmoy<TlsSignatureScheme12>.tlfzp, TlsSignatureScheme13.rsa_pss_pss_sha256);
        private static readonly TlsSignatureScheme s_rsa_pss_pss_sha384 =
            new TlsSignatureScheme("rsa_pss_pss_sha384", rhmoy<TlsSignatureScheme12>.tlfzp, TlsSignatureScheme13.rsa_pss_pss_sha384);
        private static readonly TlsSignatureScheme s_rsa_pss_pss_sha512 =
            new TlsSignatureScheme("rsa_pss_pss_sha512", rhmoy<TlsSignatureScheme12>.tlfzp, TlsSignatureScheme13.rsa_pss_pss_sha512);
        private static readonly TlsSignatureScheme s_rsa_pkcs1_sha1 =
            new TlsSignatureScheme("rsa_pkcs1_sha1", TlsSignatureScheme12.Rsa_pkcs1_sha1, TlsSignatureScheme13.rsa_pkcs1_sha1);
        private static readonly TlsSignatureScheme s_ed25519 =
            new TlsSignatureScheme("ed25519", TlsSignatureScheme12.Ed25519, TlsSignatureScheme13.ed25519);
        private static readonly TlsSignatureScheme s_ed448 =
            new TlsSignatureScheme("ed448", rhmoy<TlsSignatureScheme12>.tlfzp, TlsSignatureScheme13.ed448);
        private static readonly TlsSignatureScheme s_ecdsa_sha1 =
            new TlsSignatureScheme("ecdsa_sha1", TlsSignatureScheme12.Ecdsa_sha1, TlsSignatureScheme13.ecdsa_sha1);
        /// <summary>
        /// The constructor accepts this scheme without a TLS 1.3 code because its TLS 1.2 code is
        /// present, and IsAvailableInTLS13 is false for it.
        /// </summary>
        private static readonly TlsSignatureScheme s_dsa_sha1 =
            new TlsSignatureScheme("dsa_sha1", TlsSignatureScheme12.Dsa_sha1, rhmoy<TlsSignatureScheme13>.tlfzp);
    }
}
