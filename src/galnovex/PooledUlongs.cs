/*
 * Pairs a rented ulong array with the pool it came from, so the holder can clear it and return it.
 * A default value, or one with no Pool, stands for an unpooled array.
 */
using System;

namespace galnovex {
    internal struct PooledUlongs : IEquatable<PooledUlongs> {
        public ulong[] Data;
        public qbjsu<ulong> Pool;
        public bool IsPooled => Pool != null;
        /// <summary>
        /// Zeroes the whole array before handing it to ktqav, then nulls Data only in this struct
        /// copy; other copies still reference the returned array.
        /// </summary>
        public void Release() {
            if (Pool == null) {
                return;
            }
            System.Array.Clear(Data, 0, Data.Length);
            Pool.ktqav(Data, false);
            Data = null;
        }
        /// <summary>
        /// object.Equals on arrays compares references, not elements.
        /// </summary>
        public bool Equals(PooledUlongs other) {
            return object.Equals(Data, other.Data) && object.Equals(Pool, other.Pool);
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) {
                return false;
            }
            return obj is PooledUlongs && Equals((PooledUlongs)obj);
        }
        public override int GetHashCode() {
            unchecked {
                return ((Data != null ? Data.GetHashCode() : 0) * 397) ^ (Pool != null ? Pool.GetHashCode() : 0);
            }
        }
    }
}
