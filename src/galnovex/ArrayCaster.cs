/*
 * Converts byte arrays to ulong or uint arrays, and ulong arrays to bytes, by copying into buffers
 * rented from three shared pools. The returned struct carries both the buffer and its pool, so the
 * caller can give it back with Release. When UseUnionCast is set and the offset is aligned, the
 * bytes are instead stored into a pznsp and read back through another of its fields; that result
 * has no Pool, and offset, byteCount and copy go unused.
 */
namespace galnovex {
    internal static class ArrayCaster {
        /// <summary>
        /// This is a mutable static, so changing it affects every later caller.
        /// </summary>
        public static bool UseUnionCast = false;
        public const int UlongAlignMask = 7;
        public const int UintAlignMask = 3;
        private static readonly qbjsu<ulong> UlongPool = qbjsu<ulong>.zvodg(1048576, 50);
        private static readonly qbjsu<uint> UintPool = qbjsu<uint>.zvodg(1048576, 50);
        private static readonly qbjsu<byte> BytePool = qbjsu<byte>.zvodg(1048576, 50);
        public static PooledUlongs ToUlongs(byte[] source, int offset, int byteCount, bool copy) {
            // Null or empty input yields a default struct with null Data and no Pool, and Release
            // on it does nothing.
            if (source == null || byteCount == 0) {
                return new PooledUlongs();
            }
            if (!UseUnionCast) {
                return CopyToUlongs(source, offset, byteCount, copy);
            }
            // The direct path requires offset to be a multiple of 8.
            if ((offset & 0b111) != 0) {
                //can't cast if unaligned memory
                return CopyToUlongs(source, offset, byteCount, copy);
            }
            var p = new pznsp();
            p.ajoac = source;
            return new PooledUlongs() { Data = p.lhnmb };
        }
        public static PooledBytes ToBytes(ulong[] source, int offset, int count, bool copy) {
            if (source == null || count == 0) {
                return new PooledBytes();
            }
            return CopyToBytes(source, offset, count, copy);
        }
        public static PooledBytes SegmentToBytes(twqcv<ulong> segment, bool copy) {
            // The segment's yqnzg, yuhze and vczol are passed on as the array, offset and count.
            return ToBytes(segment.yqnzg, segment.yuhze, segment.vczol, copy);
        }
        public static PooledUints ToUints(byte[] source, int offset, int byteCount, bool copy) {
            if (source == null || byteCount == 0) {
                return new PooledUints();
            }
            if (!UseUnionCast) {
                return CopyToUints(source, offset, byteCount, copy);
            }
            if ((offset & 0b11) != 0) {
                //can't cast if unaligned memory
                return CopyToUints(source, offset, byteCount, copy);
            }
            var p = new pznsp();
            p.ajoac = source;
            return new PooledUints() { Data = p.jhknl };
        }
        static PooledUlongs CopyToUlongs(byte[] source, int offset, int byteCount, bool copy) {
            // The element count is byteCount / 8, so 24 bytes ask the pool for 3 ulongs; with copy
            // false, the buffer is returned unfilled.
            var c = byteCount >> 3;
            var a = UlongPool.drslp(c);
            if (copy) {
                System.Buffer.BlockCopy(source, offset, a, 0, byteCount);
            }
            return new PooledUlongs() { Data = a, Pool = UlongPool };
        }
        static PooledUints CopyToUints(byte[] source, int offset, int byteCount, bool copy) {
            var c = byteCount >> 2;
            var a = UintPool.drslp(c);
            if (copy) {
                System.Buffer.BlockCopy(source, offset, a, 0, byteCount);
            }
            return new PooledUints() { Data = a, Pool = UintPool };
        }
        static PooledBytes CopyToBytes(ulong[] source, int offset, int count, bool copy) {
            // Buffer.BlockCopy takes byte offsets, so offset and count, both in ulongs, are scaled
            // to bytes; count 2 copies 16 bytes.
            var bc = count << 3;
            var a = BytePool.drslp(bc);
            if (copy) {
                System.Buffer.BlockCopy(source, offset << 3, a, 0, bc);
            }
            return new PooledBytes() { Data = a, Pool = BytePool };
        }
    }
}
