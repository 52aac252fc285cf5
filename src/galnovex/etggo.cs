/*
 * Holds an optional key size in bits and exposes it both in bits and in whole bytes. A default
 * instance has no value and reports -1 for both. The constructor accepts only positive sizes, and
 * equality, hashing and the int conversion all go through the bit count.
 */
using System;

namespace galnovex
{
    internal struct etggo : IEquatable<etggo>
    {
        public const int ndkbp = -1;

        private bool hasValue;

        [twiit]
        private int keySize;

        public bool xpmbi
        {
            get
            {
                return hasValue;
            }
            private set
            {
                hasValue = value;
            }
        }

        public int bpplf
        {
            get
            {
                if (!xpmbi)
                {
                    return -1;
                }
                return keySize;
            }
        }

        public int hbkjd
        {
            get
            {
                if (!xpmbi)
                {
                    return -1;
                }
                // Integer division truncates: 2048 bits gives 256 bytes, while 12 bits would give
                // 1.
                return keySize / 8;
            }
        }

        public etggo(int keySizeInBits)
        {
            // Zeroes every field first, because the struct must be fully assigned before its
            // property setter can be called inside the constructor.
            this = default(etggo);
            if (keySizeInBits <= 0)
            {
                throw new ArgumentOutOfRangeException("keySizeInBits");
            }
            keySize = keySizeInBits;
            xpmbi = true;
        }

        public bool Equals(etggo other)
        {
            // Compares the reported bit counts. Two default instances are therefore equal (both
            // -1), and neither equals a constructed instance, whose size is at least 1.
            return bpplf == other.bpplf;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            return obj is etggo && Equals((etggo)obj);
        }

        public override int GetHashCode()
        {
            return bpplf;
        }

        public static bool operator ==(etggo left, etggo right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(etggo left, etggo right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// A default instance converts to -1.
        /// </summary>
        public static implicit operator int(etggo @this)
        {
            return @this.bpplf;
        }
    }
}
