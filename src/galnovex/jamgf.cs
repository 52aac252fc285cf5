/*
 * Wraps a strictly positive size in bytes. The constructor rejects zero and negatives, while a
 * default instance holds 0. Equality, hashing and the int conversion all use the stored number, so
 * default(jamgf) converts to 0 and is unequal to every constructed size.
 */
using System;

namespace galnovex
{
    internal struct jamgf : IEquatable<jamgf>
    {
        private int size;

        public int vqwwp
        {
            get
            {
                return size;
            }
            private set
            {
                size = value;
            }
        }

        public jamgf(int sizeInBytes)
        {
            // Clears the struct so the private setter may be called before any field is assigned.
            this = default(jamgf);
            if (sizeInBytes <= 0)
            {
                throw new ArgumentOutOfRangeException("sizeInBytes");
            }
            vqwwp = sizeInBytes;
        }

        public static implicit operator int(jamgf @this)
        {
            return @this.vqwwp;
        }

        public bool Equals(jamgf other)
        {
            return vqwwp == other.vqwwp;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            return obj is jamgf && Equals((jamgf)obj);
        }

        public override int GetHashCode()
        {
            return vqwwp;
        }

        public static bool operator ==(jamgf left, jamgf right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(jamgf left, jamgf right)
        {
            return !left.Equals(right);
        }
    }
}
