using galnovex;
using Rebex.Internal;
using System;

namespace Rebex.Net
{
    /// <summary>
    /// Defines TLS PSK key exchange modes available in TLS 1.3.
    /// </summary>
    public sealed class TlsPskKeyExchangeMode : IEquatable<TlsPskKeyExchangeMode>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TlsPskKeyExchangeMode"/> class.
        /// </summary>
        /// <param name="name">The name of PSK key exchange mode.</param>
        public TlsPskKeyExchangeMode(string name)
            : this(name, TlsExtensionBuilder.PskKeyExchangeModeFromName(name))
        {
        }

        /// <summary>
        /// Takes the already resolved wire value. The public constructor resolves it from the name,
        /// so an unrecognised name surfaces here as an ArgumentException.
        /// </summary>
        internal TlsPskKeyExchangeMode(string name, rhmoy<PskKeyExchangeMode> mode)
        {
            if (mode.NoValue)
            {
                throw new ArgumentException("name");
            }

            // Name is kept exactly as passed. Comparison ignores case, so "PSK_KE" and "psk_ke"
            // are equal instances.
            Name = name;
            EncodedValue = mode.Value();
        }

        /// <summary>
        /// Gets the name of TLS PSK key exchange mode.
        /// </summary>
        public string Name { get; private set; }

        internal PskKeyExchangeMode EncodedValue { get; private set; }

        /// <summary>
        /// Gets the psk_ke mode.
        /// </summary>
        public static TlsPskKeyExchangeMode Psk_ke => s_psk_ke;

        /// <summary>
        /// Gets the psk_dhe_ke mode.
        /// </summary>
        public static TlsPskKeyExchangeMode Psk_dhe_ke => s_psk_dhe_ke;

        /// <summary>
        /// Indicates whether the current object is equal to another object.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        public bool Equals(TlsPskKeyExchangeMode other)
        {
            // Equality looks only at Name, never at EncodedValue. Two instances with the same name
            // but different wire values would compare equal.
            if (other == null)
                return false;

            // No == operator is declared on this class, so this is a reference comparison that
            // short-cuts the name check.
            if (this == other)
                return true;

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

            // Requires the exact runtime type, so a null or foreign object is never equal even if
            // it exposes a matching Name.
            if (obj.GetType() != GetType())
                return false;

            return Equals((TlsPskKeyExchangeMode)obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            // Must hash with the same case-insensitive comparer that Equals uses, or equal
            // instances could land in different hash buckets.
            if (Name == null)
                return 0;

            return StringComparer.OrdinalIgnoreCase.GetHashCode(Name);
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString()
        {
            return String.Format("Name: {0}", Name);
        }
        
        internal PskKeyExchangeMode mzlkz()
        {
            return EncodedValue;
        }

        /// <summary>
        /// The built-in modes wrap their wire value directly and skip the name lookup. The name
        /// given here is what Equals and GetHashCode then use.
        /// </summary>
        private static readonly TlsPskKeyExchangeMode s_psk_ke = new TlsPskKeyExchangeMode("psk_ke", new rhmoy<PskKeyExchangeMode>(PskKeyExchangeMode.psk_ke));
        private static readonly TlsPskKeyExchangeMode s_psk_dhe_ke = new TlsPskKeyExchangeMode("psk_dhe_ke", new rhmoy<PskKeyExchangeMode>(PskKeyExchangeMode.psk_dhe_ke));
    }
}
