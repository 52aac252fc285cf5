/*
 * Couples a pooled byte buffer with the pool that issued it. Calling Release clears the buffer and
 * returns it, while a value with no Pool is left alone.
 */
using System;

namespace galnovex {
    internal struct PooledBytes : IEquatable<PooledBytes> {
        public byte[] Data;
        public qbjsu<byte> Pool;
        public bool IsPooled => Pool != null;
        /// <summary>
        /// Every byte is cleared before ktqav takes the buffer back, and Data is nulled on this
        /// copy only, since copies of a struct keep their own fields.
        /// </summary>
        public void Release() {
            if (Pool == null) {
                return;
            }
            System.Array.Clear(Data, 0, Data.Length);
            Pool.ktqav(Data, false);
            Data = null;
        }
        public bool Equals(PooledBytes other) {
            return object.Equals(Data, other.Data) && object.Equals(Pool, other.Pool);
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) {
                return false;
            }
            return obj is PooledBytes && Equals((PooledBytes)obj);
        }
        /// <summary>
        /// The hash combines the reference hashes of the array and the pool, with 0 standing in for
        /// a null.
        /// </summary>
        public override int GetHashCode() {
            unchecked {
                return ((Data != null ? Data.GetHashCode() : 0) * 397) ^ (Pool != null ? Pool.GetHashCode() : 0);
            }
        }
    }
}
