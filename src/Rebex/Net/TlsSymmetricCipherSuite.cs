using System;
using galnovex;

namespace Rebex.Net
{
    /// <summary>
    /// Represents the common cryptographic algorithms for the symmetric operations used by a TLS 1.3 connection.
    /// </summary>
    public sealed class TlsSymmetricCipherSuite : IComparable, IEquatable<TlsSymmetricCipherSuite>
    {
        /// <summary>
        /// The &lt;TLS_AES_128_GCM_SHA256&gt; cipher suite.
        /// This constant supplies a value for the <see cref="Name"/> string.
        /// </summary>
        internal const string Aes128GcmSha256Name = "TLS_AES_128_GCM_SHA256";

        /// <summary>
        /// The &lt;TLS_AES_256_GCM_SHA384&gt; cipher suite.
        /// This constant supplies a value for the <see cref="Name"/> string.
        /// </summary>
        internal const string Aes256GcmSha384Name = "TLS_AES_256_GCM_SHA384";

        /// <summary>
        /// The &lt;TLS_CHACHA20_POLY1305_SHA256&gt; cipher suite.
        /// This constant supplies a value for the <see cref="Name"/> string.
        /// </summary>
        internal const string ChaCha20Poly1305Sha256Name = "TLS_CHACHA20_POLY1305_SHA256";

        /// <summary>
        /// Always holds the upper-invariant form of a non-empty name, because the constructor is
        /// the only place that sets it.
        /// </summary>
        private string name;

        /// <summary>
        /// Initializes a new instance of the <see cref="TlsSymmetricCipherSuite"/> with a specified name of suite.
        /// </summary>
        /// <param name="name">The name of the cipher suite. If there is a readily available instance of the <see cref="TlsSymmetricCipherSuite"/> for this cipher suite, it is recommended to use it instead.</param>
        /// <exception cref="ArgumentNullException"><paramref name="name"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentException"><paramref name="name"/> is empty string.</exception>
        public TlsSymmetricCipherSuite(string name)
        {
            // Null and empty names are rejected, so Name, GetHashCode and ToString never see null.
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (name.Length == 0)
            {
                throw new ArgumentException("String cannot have zero length.", nameof(name));
            }

            // Upper-casing makes esgkf's switch match the uppercase constants
            // regardless of input case. For example, "tls_aes_128_gcm_sha256" maps to the AES-128
            // suite.
            this.Name = name.ToUpperInvariant();
        }

        /// <summary>
        /// Cipher suite name.
        /// </summary>
        public string Name
        {
            get { return name; }
            private set { name = value; }
        }

        /// <summary>
        /// Maps the name to the known TLS 1.3 suite. Any other name returns None rather than
        /// throwing, so custom suite names remain constructible.
        /// </summary>
        internal rhmoy<Tls13.StandardCipherSuite> esgkf()
        {
            switch (this.Name)
            {
                case Aes128GcmSha256Name:
                    return Tls13.StandardCipherSuite.TLS_AES_128_GCM_SHA256;
                case Aes256GcmSha384Name:
                    return Tls13.StandardCipherSuite.TLS_AES_256_GCM_SHA384;
                case ChaCha20Poly1305Sha256Name:
                    return Tls13.StandardCipherSuite.TLS_CHACHA20_POLY1305_SHA256;
                default:
                    return rhmoy<Tls13.StandardCipherSuite>.tlfzp;
            }
        }

        /// <summary>
        /// Serves as a hash function for a cipher suite.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="TlsSymmetricCipherSuite"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Hashing the already upper-cased Name keeps this consistent with the case-insensitive
            // Equals. Two names that differ only in case produce equal hashes.
            return this.Name.GetHashCode();
        }

        /// <summary>
        /// Returns the name of this cipher suite.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> containing the cipher suite name.
        /// </returns>
        public override string ToString()
        {
            return this.Name;
        }

        /// <inheritdoc />
        public int CompareTo(object obj)
        {
            // A null or non-suite argument falls through and returns 1, so such values sort before
            // this instance.
            var suite = obj as TlsSymmetricCipherSuite;
            if (suite != null)
                return string.Compare(this.Name, suite.Name, StringComparison.Ordinal);
            return 1;
        }

        /// <summary>
        /// Compares the specified <see cref="TlsSymmetricCipherSuite"/> objects for equality.
        /// </summary>
        public bool Equals(TlsSymmetricCipherSuite other)
        {
            // The cast to object avoids calling the overloaded == operator, which would recurse
            // back into Equals.
            if ((object)other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // OrdinalIgnoreCase is redundant with the upper-casing but keeps equality independent
            // of how Name was stored.
            return string.Equals(this.Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Compares the specified <see cref="TlsSymmetricCipherSuite"/> objects for equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            return obj is TlsSymmetricCipherSuite && this.Equals((TlsSymmetricCipherSuite)obj);
        }

        /// <summary>
        /// Compares the specified <see cref="TlsSymmetricCipherSuite"/> objects for equality.
        /// </summary>
        public static bool operator ==(TlsSymmetricCipherSuite left, TlsSymmetricCipherSuite right)
        {
            // This is object.Equals(left, right). It handles nulls on both sides (null == null is
            // true) and then dispatches to the override.
            return Equals(left, right);
        }

        /// <summary>
        /// Compares the specified <see cref="TlsSymmetricCipherSuite"/> objects for inequality.
        /// </summary>
        public static bool operator !=(TlsSymmetricCipherSuite left, TlsSymmetricCipherSuite right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Gets the cipher suite representing &lt;TLS_AES_128_GCM_SHA256&gt; cryptographic algorithms.
        /// </summary>
        public static TlsSymmetricCipherSuite TLS_AES_128_GCM_SHA256
        {
            get { return _TLS_AES_128_GCM_SHA256; }
        }
        /// <summary>
        /// These instances are created once at type initialization. Because equality is by name, a
        /// new instance with the same name still compares equal to them.
        /// </summary>
        private static readonly TlsSymmetricCipherSuite _TLS_AES_128_GCM_SHA256 = new TlsSymmetricCipherSuite(Aes128GcmSha256Name);

        /// <summary>
        /// Gets the cipher suite representing &lt;TLS_AES_256_GCM_SHA384&gt; cryptographic algorithms.
        /// </summary>
        public static TlsSymmetricCipherSuite TLS_AES_256_GCM_SHA384
        {
            get { return _TLS_AES_256_GCM_SHA384; }
        }
        private static readonly TlsSymmetricCipherSuite _TLS_AES_256_GCM_SHA384 = new TlsSymmetricCipherSuite(Aes256GcmSha384Name);

        /// <summary>
        /// Gets the cipher suite representing &lt;TLS_CHACHA20_POLY1305_SHA256&gt; cryptographic algorithms.
        /// </summary>
        public static TlsSymmetricCipherSuite TLS_CHACHA20_POLY1305_SHA256
        {
            get { return _TLS_CHACHA20_POLY1305_SHA256; }
        }
        private static readonly TlsSymmetricCipherSuite _TLS_CHACHA20_POLY1305_SHA256 = new TlsSymmetricCipherSuite(ChaCha20Poly1305Sha256Name);
    }
}
