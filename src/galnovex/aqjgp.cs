/*
 * Reads and writes 16-, 32- and 64-bit integers at a byte offset in both little-endian and
 * big-endian order. It also reshapes big-endian unsigned magnitudes held in byte arrays: stripping
 * leading zeros, padding or trimming to a fixed length, and adding a zero byte where the top bit
 * is set. Each unsigned reader and writer casts and delegates to its signed counterpart, so each
 * byte layout is coded once. Other helpers concatenate, copy and slice arrays, compare them either
 * stopping early or scanning every byte, XOR two ranges into a third with overlap handled by
 * direction, search for a byte pattern, and normalize a DateTime to UTC. Several methods return
 * their argument array itself when it already has the wanted form, so callers must not mutate
 * results they did not allocate.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using galnovex;
using System.Linq;

namespace galnovex {
    static class aqjgp {

        /// <summary>
        /// Reuses the signed little-endian read and reinterprets its bits: bytes {0xFF, 0xFF} give
        /// -1 from mbxpv and 65535 here.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static UInt16 krwid(Byte[] buf, Int32 off)
        {
            return (UInt16)mbxpv(buf, off);
        }

        /// <summary>
        /// Byte off is the low byte and off+1 the high byte. The pre-increment only changes the
        /// local copy of off, so the caller's offset is untouched. Both bytes must lie inside buf
        /// or indexing throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Int16 mbxpv(Byte[] buf, Int32 off)
        {
            Int32 num = ((Int32)buf[off]) | (((Int32)buf[++off]) << 8);
            // Truncating to 16 bits makes any high byte of 0x80 or more produce a negative result.
            return (Int16)num;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static UInt32 fwirt(Byte[] buf, Int32 off)
        {
            return (UInt32)nzhqf(buf, off);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Int32 nzhqf(Byte[] buf, Int32 off)
        {
            Int32 num = ((Int32)buf[off]) | (((Int32)buf[++off]) << 8);
            num |= (((Int32)buf[++off]) << 16);
            num |= (((Int32)buf[++off]) << 24);
            return num;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static UInt64 wxukq(Byte[] buf, Int32 off)
        {
            return (UInt64)ajwod(buf, off);
        }

        /// <summary>
        /// Joins two little-endian 32-bit halves, with the one at off as the low half.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Int64 ajwod(Byte[] buf, Int32 off)
        {
            // fwirt returns an unsigned value, so widening to long fills the upper half with
            // zeros. A sign-extending read here would set the upper bits, and the OR below would
            // then spoil the high half.
            long num = fwirt(buf, off);
            num |= (((long)fwirt(buf, off + 4)) << 32);
            return num;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static UInt16 eztfm(Byte[] buf, Int32 off)
        {
            return (UInt16)zasac(buf, off);
        }

        /// <summary>
        /// Big-endian counterpart of mbxpv: buf[off] is the high byte, so {0x12, 0x34} yields
        /// 0x1234.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Int16 zasac(Byte[] buf, Int32 off)
        {
            Int32 num = (((Int32)buf[off]) << 8) | ((Int32)buf[++off]);
            return (Int16)num;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static UInt32 gzhey(Byte[] buf, Int32 off)
        {
            return (UInt32)hdfiu(buf, off);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Int32 hdfiu(Byte[] buf, Int32 off)
        {
            Int32 num = (((Int32)buf[off]) << 24) | (((Int32)buf[++off]) << 16);
            num |= (((Int32)buf[++off]) << 8);
            num |= ((Int32)buf[++off]);
            return num;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static UInt64 pbdic(Byte[] buf, Int32 off)
        {
            return (UInt64)hxxzr(buf, off);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Int64 hxxzr(Byte[] buf, Int32 off)
        {
            // gzhey is unsigned, so the first word widens without sign extension before moving to
            // the top 32 bits. The second word likewise ORs in only its own 32 bits.
            long num = (long)gzhey(buf, off) << 32;
            num |= gzhey(buf, off + 4);
            return num;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static UInt32 xoqze(Byte[] buf, Int32 offset, Int32 count)
        {
            switch (count)
            {
                case 0: return 0U;
                case 1: return (uint)buf[offset];
                case 2: return buf[offset]
                    + ((uint)buf[offset + 1] << 8);
                // The byte terms occupy disjoint bits, so adding them equals OR-ing: {1, 2, 3}
                // with count 3 gives 1 + 2*256 + 3*65536 = 197121.
                case 3: return buf[offset]
                    + ((uint)buf[offset + 1] << 8)
                    + ((uint)buf[offset + 2] << 16);
                case 4: return fwirt(buf, offset);
            }
            throw new ArgumentException();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Single afyte(Byte[] buf, Int32 off)
        {
            return BitConverter.ToSingle(buf, off);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Double tkyrt(Byte[] buf, Int32 off)
        {
            return BitConverter.ToDouble(buf, off);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void hofja(Byte[] buf, Int32 off, UInt16 val)
        {
            qhzsf(buf, off, (Int16)val);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void qhzsf(Byte[] buf, Int32 off, Int16 val)
        {
            buf[off] = (byte)val;
            buf[++off] = (byte)(val >> 8);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void abaeq(Byte[] buf, Int32 off, UInt32 val)
        {
            bviog(buf, off, (Int32)val);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void bviog(Byte[] buf, Int32 off, Int32 val)
        {
            buf[off] = (byte)val;
            buf[++off] = (byte)(val >> 8);
            buf[++off] = (byte)(val >> 16);
            buf[++off] = (byte)(val >> 24);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void vmmmi(Byte[] buf, Int32 off, UInt64 val)
        {
            nuwnz(buf, off, (Int64)val);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void nuwnz(Byte[] buf, Int32 off, Int64 val)
        {
            buf[off] = (byte)val;
            buf[++off] = (byte)(val >> 8);
            buf[++off] = (byte)(val >> 16);
            buf[++off] = (byte)(val >> 24);
            buf[++off] = (byte)(val >> 32);
            buf[++off] = (byte)(val >> 40);
            buf[++off] = (byte)(val >> 48);
            buf[++off] = (byte)(val >> 56);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void xygdo(Byte[] buf, Int32 off, UInt16 val)
        {
            zevla(buf, off, (Int16)val);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void zevla(Byte[] buf, Int32 off, Int16 val)
        {
            buf[off++] = (byte)(val >> 8);
            buf[off] = (byte)val;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void acqsc(Byte[] buf, Int32 off, UInt32 val)
        {
            yiski(buf, off, (Int32)val);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void yiski(Byte[] buf, Int32 off, Int32 val)
        {
            buf[off++] = (byte)(val >> 24);
            buf[off++] = (byte)(val >> 16);
            buf[off++] = (byte)(val >> 8);
            buf[off] = (byte)val;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void hjiqg(Byte[] buf, Int32 off, UInt64 val)
        {
            zutbe(buf, off, (Int64)val);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void zutbe(Byte[] buf, Int32 off, Int64 val)
        {
            buf[off++] = (byte)(val >> 56);
            buf[off++] = (byte)(val >> 48);
            buf[off++] = (byte)(val >> 40);
            buf[off++] = (byte)(val >> 32);
            buf[off++] = (byte)(val >> 24);
            buf[off++] = (byte)(val >> 16);
            buf[off++] = (byte)(val >> 8);
            buf[off] = (byte)val;
        }

        /// <summary>
        /// Removes leading zero bytes but keeps at least one byte; an empty array becomes a single
        /// zero byte.
        /// </summary>
        public static byte[] nsuqr(byte[] source)
        {
            if (source == null)
                throw new ArgumentNullException("source");

            int length = source.Length;
            if (length == 0)
                return new byte[1];

            // Already normalized?
            if (source[0] != 0x00)
                return source;

            // zvviq gives the count of significant bytes, which are copied from the tail. For {0,
            // 0, 5, 7} it returns 2 and dest becomes {5, 7}; an all-zero array yields {0}.
            int millipede = zvviq(source);

            var dest = new byte[millipede];
            Array.Copy(source, length - millipede, dest, 0, millipede);
            return dest;
        }

        /// <summary>
        /// Fits a big-endian magnitude into requiredLength bytes by dropping leading zeros and
        /// left-padding with zeros. The result grows up to maximumLength when the significant bytes
        /// need more room. An array already of requiredLength is returned as is, without inspecting
        /// its bytes.
        /// </summary>
        public static byte[] vkfrz(byte[] source, int requiredLength, int maximumLength, Func<string, Exception> exn)
        {
            if (source == null)
                throw new ArgumentNullException("source");

            int length = source.Length;
            if (length == requiredLength)
                return source;

            for (int i = 0; i < length; i++)
            {
                if (source[i] != 0x00)
                {
                    // i is the first non-zero byte, so length - i counts the significant bytes.
                    int numBytes = Math.Max(1, length - i);

                    if (numBytes > requiredLength)
                    {
                        if (numBytes > maximumLength)
                        {
                            // With no factory supplied, overflow throws InvalidOperationException.
                            // The message comes from vsbil.qxubk with the template and both sizes.
                            exn = exn ?? new Func<string, Exception>(z => new InvalidOperationException(z));
                            throw exn(vsbil.qxubk("The integer does not fit into the specified number of bytes ({0}, {1}).", numBytes, maximumLength));
                        }

                        requiredLength = numBytes;
                    }

                    // Significant bytes are right-aligned: source {0, 0, 1, 2} with requiredLength
                    // 3 gives i = 2, numBytes = 2 and dest {0, 1, 2}.
                    byte[] dest = new byte[requiredLength];
                    Array.Copy(source, i, dest, requiredLength - numBytes, numBytes);
                    return dest;
                }
            }

            // Reached when every byte is zero or source is empty, so the value is zero in
            // requiredLength bytes.
            return new byte[requiredLength];
        }

        /// <summary>
        /// Counts significant bytes. Null and empty give 0, and an array not starting with zero
        /// gives its full length. Otherwise leading zeros are skipped and at least 1 is returned,
        /// so {0, 0, 0} counts as one byte.
        /// </summary>
        public static int zvviq(byte[] source)
        {
            if (source == null)
                return 0;

            int length = source.Length;
            if ((length < 1) || (source[0] != 0x00))
                return length;

            int millipede = 1;
            while (millipede < length)
            {
                if (source[millipede] != 0x00)
                        return Math.Max(1, length - millipede);
                ++millipede;
            }
            return 1;
        }

        // NOTE: Method may return argument value, so treat result as immutable
        public static byte[] nwxjt(byte[] value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            if (value.Length == 0)
                return new byte[1];

            // A first byte of 0x80 or above has its top bit set, so kabbo prepends one zero byte:
            // {0x80} becomes {0x00, 0x80}.
            if (value[0] >= 0x80)
            {
                value = kabbo(value, value.Length + 1);
            }
            return value;
        }

        // NOTE: Method will return argument value if possible, do not mutate the result
        public static byte[] kabbo(byte[] value, int length)
        {
            // Never truncates: a value at least length long comes back unchanged, whatever its
            // leading bytes.
            if (value.Length >= length)
                return value;

            var tmp = new byte[length];
            // Copying at offset length - value.Length left-pads with zeros, so {5} padded to 3
            // becomes {0, 0, 5}.
            value.CopyTo(tmp, length - value.Length);
            return tmp;
        }

        /// <summary>
        /// Produces the shortest big-endian form whose first byte has its top bit clear. It keeps
        /// at most one leading zero, and only when the byte after it is 0x80 or above. Empty and
        /// all-zero input become {0}.
        /// </summary>
        public static byte[] clixd(byte[] value)
        {
            int length = value.Length;

            if (length == 0)
                return new byte[1];

            byte first = value[0];
            if (first >= 0x80)
            {
                // When the first byte has its top bit set, a zero is prepended, so {0x90} becomes
                // {0x00, 0x90}.
                var tmp = new byte[length + 1];
                value.CopyTo(tmp, 1);
                return tmp;
            }

            // A first byte from 0x01 to 0x7F is already minimal, so the argument itself is
            // returned.
            if (first > 0)
                return value;

            for (int i = 1; i < length; ++i)
            {
                first = value[i];
                if (first != 0x00)
                {
                    if (first >= 0x80)
                    {
                        // Here value[0] is zero and value[1] has its top bit set, so that single
                        // zero is needed and the array is already minimal.
                        if (i == 1)
                            return value;
                        // Steps back to keep one zero before a high-bit byte. {0, 0, 0x80, 1}
                        // gives i = 1 and result {0, 0x80, 1}, while {0, 0, 5} gives {5}.
                        --i;
                    }

                    var tmp = new byte[length - i];
                    Array.Copy(value, i, tmp, 0, tmp.Length);
                    return tmp;
                }
            }

            return new byte[1];
        }

        /// <summary>
        /// Forces a big-endian value to exactly requiredLength bytes. Surplus leading bytes are
        /// dropped only if they are zero, short input is left-padded, and an exact fit returns the
        /// argument itself.
        /// </summary>
        public static byte[] owekd(byte[] value, int requiredLength)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            if (requiredLength < 0)
                throw new ArgumentOutOfRangeException("requiredLength");

            int length = value.Length;
            int extra = length - requiredLength;
            if (extra > 0)
            {
                for (int i = 0; i < extra; i++)
                {
                    // A non-zero byte in the surplus would lose part of the value, so
                    // ArgumentException is thrown instead. For length 2, {0, 0, 7, 8} gives {7, 8}
                    // and {1, 0, 7, 8} throws.
                    if (value[i] != 0x00)
                        throw new ArgumentException(vsbil.qxubk("Value is too long. Expected {0}, got {1}.", requiredLength, value.Length));
                }

                var tmp = new byte[requiredLength];
                Array.Copy(value, extra, tmp, 0, tmp.Length);
                return tmp;
            }
            if (extra < 0)
            {
                var tmp = new byte[requiredLength];
                // -extra is the padding width: {7} sized to 3 is copied at offset 2, giving {0, 0,
                // 7}.
                Array.Copy(value, 0, tmp, -extra, value.Length);
                return tmp;
            }
            return value;
        }

        /// <summary>
        /// Concatenates any number of arrays in argument order in two passes: first summing
        /// lengths, then copying. With no arguments the result is empty, and a null entry throws
        /// when its Length is read.
        /// </summary>
        public static byte[] aacfs(params byte[][] buffers)
        {
            int size = 0;

            foreach (var buffer in buffers)
            {
                size += buffer.Length;
            }

            {
                var buf = new byte[size];
                // size is reused as the write position for the copy pass.
                size = 0;

                foreach (var buffer in buffers)
                {
                    if (buffer.Length < 1)
                        continue;

                    Array.Copy(buffer, 0, buf, size, buffer.Length);
                    size += buffer.Length;
                }
                return buf;
            }
        }

        /// <summary>
        /// Two-array form of aacfs, with B placed directly after A.
        /// </summary>
        public static byte[] peyth(byte[] A, byte[] B)
        {
            int len1 = A.Length;
            int len2 = B.Length;
            var buf = new byte[len1 + len2];

            A.CopyTo(buf, 0);
            B.CopyTo(buf, len1);

            return buf;
        }

        /// <summary>
        /// Content equality that returns at the first differing byte. The same reference, including
        /// two nulls, counts as equal; a single null or differing lengths does not.
        /// </summary>
        public static bool tekev(byte[] A, byte[] B)
        {
            if (A == B) {
                return true;
            }
            if (A == null || B == null) {
                return false;
            }
            if (A.Length != B.Length) {
                return false;
            }
            for (int i = 0; i < A.Length; i++) {
                if (A[i] != B[i]) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Compares len bytes of two ranges and returns at the first difference. Two null arrays
        /// are equal and one null is not. Both ranges go through xevry.ltuiw before any byte is
        /// read.
        /// </summary>
        public static bool jgzcr(byte[] src, int srcOff, byte[] dst, int dstOff, int len)
        {
            if (src == null && dst == null)
                return true;

            if (src == null || dst == null)
                return false;

            xevry.ltuiw(src, srcOff, len);
            xevry.ltuiw(dst, dstOff, len);

            int srcOf = srcOff;
            int dstOf = dstOff;

            for (; len > 0; --len) {
                if (src[srcOf++] != dst[dstOf++]){
                    return false;
                }
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public static bool xcdlo(byte[] src, int srcOff, byte[] dst, int dstOff, int len)
        {
            if (src == null && dst == null)
                return true;

            if (src == null || dst == null)
                return false;

            xevry.ltuiw(src, srcOff, len);
            xevry.ltuiw(dst, dstOff, len);

            bool unequal = false;

            for (int i = 0; i < len; ++i)
            {
                unequal |= (src[srcOff++] != dst[dstOff++]);
            }

            return !unequal;
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public static bool spaua(twqcv<byte> src, twqcv<byte> dst)
        {
            if(src.uvgli && dst.uvgli) {
                return true;
            }

            if(src.vczol != dst.vczol) {
                return false;
            }

            if (src.aiiww && dst.aiiww) {
                return xcdlo(src.yqnzg, src.yuhze, dst.yqnzg, dst.yuhze, dst.vczol);
            }

            bool result = false;
            int index = 0;
            // Otherwise elements are read through the indexer, sixteen per pass while at least
            // sixteen remain. With vczol 20, one pass covers indices 0 to 15 and the tail loop
            // handles 16 to 19.
            while (index + 15 < src.vczol)
            {
                // C# evaluates the left operand first, so src[index] is read before dst[index++]
                // advances index, and both sides use the same index.
                result |= (src[index] != dst[index++]);
                result |= (src[index] != dst[index++]);
                result |= (src[index] != dst[index++]);
                result |= (src[index] != dst[index++]);
                result |= (src[index] != dst[index++]);
                result |= (src[index] != dst[index++]);
                result |= (src[index] != dst[index++]);
                result |= (src[index] != dst[index++]);
                result |= (src[index] != dst[index++]);
                result |= (src[index] != dst[index++]);
                result |= (src[index] != dst[index++]);
                result |= (src[index] != dst[index++]);
                result |= (src[index] != dst[index++]);
                result |= (src[index] != dst[index++]);
                result |= (src[index] != dst[index++]);
                result |= (src[index] != dst[index++]);
            }
            while (index < src.vczol)
            {
                result |= (src[index] != dst[index]);
                index++;
            }
            return !result;
        }

        /// <summary>
        /// Extension returning a new array with the same bytes via Clone; null throws
        /// ArgumentNullException.
        /// </summary>
        public static byte[] dzvnc(this byte[] buffer)
        {
            if (buffer == null)
                throw new ArgumentNullException("buffer");

            return (byte[])buffer.Clone();
        }

        /// <summary>
        /// Copies length bytes starting at offset into a new array, after the range goes through
        /// xevry.ltuiw.
        /// </summary>
        public static byte[] ndhbm(this byte[] buffer, int offset, int length)
        {
            if (buffer == null)
                throw new ArgumentNullException("buffer");

            xevry.ltuiw(buffer, offset, length);
            var tmp = new byte[length];
            Array.Copy(buffer, offset, tmp, 0, length);
            return tmp;
        }

        /// <summary>
        /// Returns buf itself when the slice is the whole array, with off 0 and len equal to its
        /// length; otherwise it returns a fresh copy from ndhbm. A null buf throws
        /// ArgumentNullException on either path.
        /// </summary>
        public static byte[] cfnaj(byte[] buf, int off, int len)
        {
            if (off == 0)
            {
                if (buf == null)
                    throw new ArgumentNullException("buffer");

                if (buf.Length == len)
                {
                    return buf;
                }
            }

            return ndhbm(buf, off, len);
        }

        /// <summary>
        /// True only when both ranges share one array and the second starts after the first begins
        /// but before it ends. That is when a forward pass writing the second range would overwrite
        /// bytes of the first not yet read. Offsets 0 and 2 with length 8 give true; offsets 2 and
        /// 0 give false.
        /// </summary>
        public static bool eypxv(byte[] buffer1, int offset1, byte[] buffer2, int offset2, int length)
        {
            return   buffer1 == buffer2
                && offset1 < offset2
                && offset1 + length > offset2;
        }

        /// <summary>
        /// Writes count bytes of src XOR buf2 into buf3. If buf3 starts inside either input range
        /// after that range's start, the work runs from the last byte down so inputs are read
        /// before being overwritten. Every other case, exact aliasing included, runs forward.
        /// </summary>
        public static void yzlis(byte[] src, int srcOff, byte[] buf2, int bufOff2, byte[] buf3, int bufOff3, int count)
        {
            if (eypxv(src, srcOff, buf3, bufOff3, count) || eypxv(buf2, bufOff2, buf3, bufOff3, count))
            {
                XorFromEnd(src, srcOff, buf2, bufOff2, buf3, bufOff3, count);
                return;
            }

            XorForward(src, srcOff, buf2, bufOff2, buf3, bufOff3, count);
        }

        /// <summary>
        /// Handles four bytes per pass, then the remaining zero to three bytes one at a time. All
        /// four bytes of each input are read before any of the four output bytes is written.
        /// </summary>
        private static void XorForward(byte[] buf1, int off1, byte[] buf2, int off2, byte[] buf3, int off3, int count)
        {
            int remaining = count;
            for (; remaining >= 4; remaining -= 4)
            {
                // Operands are evaluated left to right, so off1++ steps through four positions in
                // order. Packing and unpacking use the same byte order, so each output byte is the
                // XOR of the input bytes at its position.
                int word1 = buf1[off1++] | (buf1[off1++] << 8) | (buf1[off1++] << 16) | (buf1[off1++] << 24);
                int word2 = buf2[off2++] | (buf2[off2++] << 8) | (buf2[off2++] << 16) | (buf2[off2++] << 24);
                int mixed = word1 ^ word2;
                buf3[off3++] = (byte)mixed;
                buf3[off3++] = (byte)(mixed >> 8);
                buf3[off3++] = (byte)(mixed >> 16);
                buf3[off3++] = (byte)(mixed >> 24);
            }
            while (remaining > 0)
            {
                buf3[off3++] = (byte)(buf1[off1++] ^ buf2[off2++]);
                --remaining;
            }
        }

        /// <summary>
        /// Turns start offsets into offsets of the last byte for XorBackward; off 10 with count 4
        /// gives 13.
        /// </summary>
        private static void XorFromEnd(byte[] buf1, int off1, byte[] buf2, int off2, byte[] buf3, int off3, int count)
        {
            int last = count - 1;
            int end1 = off1 + last;
            int end2 = off2 + last;
            int end3 = off3 + last;
            int total = count;
            XorBackward(buf1, end1, buf2, end2, buf3, end3, total);
        }

        /// <summary>
        /// Mirrors XorForward, walking downward from the last-byte offsets. When buf3 lies ahead of
        /// an input in the same array, writes only reach input bytes that were already read.
        /// </summary>
        private static void XorBackward(byte[] buf1, int off1, byte[] buf2, int off2, byte[] buf3, int off3, int count)
        {
            int remaining = count;
            for (; remaining >= 4; remaining -= 4)
            {
                int word1 = buf1[off1--] | (buf1[off1--] << 8) | (buf1[off1--] << 16) | (buf1[off1--] << 24);
                int word2 = buf2[off2--] | (buf2[off2--] << 8) | (buf2[off2--] << 16) | (buf2[off2--] << 24);
                int mixed = word1 ^ word2;
                buf3[off3--] = (byte)mixed;
                buf3[off3--] = (byte)(mixed >> 8);
                buf3[off3--] = (byte)(mixed >> 16);
                buf3[off3--] = (byte)(mixed >> 24);
            }
            while (remaining > 0)
            {
                buf3[off3--] = (byte)(buf1[off1--] ^ buf2[off2--]);
                --remaining;
            }
        }

        public static bool wjfbt(byte[] buffer)
        {
            return buffer == null || buffer.Length == 0;
        }

        /// <summary>
        /// Finds the first start of the byte sequence value inside source[startIndex, startIndex +
        /// count) and returns its index, or -1. Candidates come from Array.IndexOf on value[0], so
        /// value must hold at least one byte. A one-byte value matches as soon as IndexOf finds it.
        /// </summary>
        public static Int32 tzgdn(byte[] source, byte[] value, Int32 startIndex, Int32 count)
        {
            int first = Array.IndexOf<byte>(source, value[0], startIndex, count);
            if (first < 0)
                return -1;

            int end = startIndex + count;

            while (first >= 0)
            {
                int src = first, dst = 0, match = 1;
                // Extends the match while both value and the window have bytes left; src stops at
                // end, so a match never runs past the window.
                while (++dst < value.Length && ++src < end)
                {
                    if (value[dst] != source[src])
                        break;

                    ++match;
                }

                if (match == value.Length)
                    return first;

                // A partial match reached the window end, so no later start can fit the whole
                // value either.
                if (src == end)
                    return -1;

                ++first;
                // Searches again from the next position within the window. For source {1, 2, 1, 2,
                // 3}, value {1, 2, 3} and window 0..5, the candidate at 0 fails on 1 versus 3, and
                // the next candidate, 2, matches and is returned.
                first = Array.IndexOf<byte>(source, value[0], first, end - first);
            }

            return -1;
        }

        /// <summary>
        /// Returns the time in UTC, so that times of any kind compare correctly; a time of
        /// unspecified kind is taken as UTC already.
        /// </summary>
        public static DateTime hyxhg(this DateTime value)
        {
            if (value.Kind == DateTimeKind.Local)
                return value.ToUniversalTime();
            // SpecifyKind relabels the value without shifting its ticks, so a Utc value is
            // unchanged and an Unspecified one keeps its clock reading.
            return DateTime.SpecifyKind(value, DateTimeKind.Utc);
        }
    }
}
