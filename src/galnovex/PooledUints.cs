/*
 * Holds a rented uint array together with its source pool, so the array can be cleared and
 * returned through Release. Without a Pool, Release does nothing.
 */
using System;

namespace galnovex {
    internal struct PooledUints : IEquatable<PooledUints> {
        public uint[] Data;
        public qbjsu<uint> Pool;
        public bool IsPooled => Pool != null;
        /// <summary>
        /// The array is wiped in full before going back through ktqav. Because this is a struct,
        /// only this copy has its Data set to null afterwards.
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
        /// Equality means the same array instance and the same pool.
        /// </summary>
        public bool Equals(PooledUints other) {
            return object.Equals(Data, other.Data) && object.Equals(Pool, other.Pool);
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) {
                return false;
            }
            return obj is PooledUints && Equals((PooledUints)obj);
        }
        public override int GetHashCode() {
            unchecked {
                return ((Data != null ? Data.GetHashCode() : 0) * 397) ^ (Pool != null ? Pool.GetHashCode() : 0);
            }
        }
    }
}
