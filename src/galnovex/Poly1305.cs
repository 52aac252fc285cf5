/*
 * Computes a 16-byte Poly1305 authenticator. A 32-byte key is split into a masked multiplier r
 * (r0, r1) and an addend s (s0, s1). Each 16-byte message block, with bit 128 set, is added to a
 * 130-bit accumulator, which is then multiplied by r modulo 2^130 - 5. Update gathers input into
 * 16-byte blocks and holds any partial block in a pooled buffer between calls, while ProcessBlocks
 * reads blocks as pairs of 64-bit words for ProcessBlock. Finish pads a last partial block, fully
 * reduces the accumulator, adds s and caches the tag, and further calls return that same tag until
 * SetKey starts a new message.
 */
namespace galnovex
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;

    internal class Poly1305 : onszn
    {
        /// <summary>
        /// Keeps the low 32 bits of a word; Multiply64 splits each operand into halves with this
        /// mask and HalfWordBits.
        /// </summary>
        private const uint LowMask = uint.MaxValue;
        private const int HalfWordBits = 32;
        /// <summary>
        /// Selects bits 128 and 129 within the third limb. The clear mask removes them to isolate
        /// the part of a product at bit 130 and above.
        /// </summary>
        private const ulong HighLimbMask = (1UL << 2) - 1UL;
        private const ulong HighLimbClearMask = ~HighLimbMask;
        public const int PartialLimbMask = 3;
        /// <summary>
        /// r0 and r1 are key words 0 and 1 masked by gxehn and zezng. s0 and s1 are key words 2 and
        /// 3, used unmasked and added to the tag at the end.
        /// </summary>
        private ulong r0;
        private ulong r1;
        private ulong s0;
        private ulong s1;
        /// <summary>
        /// Accumulator limbs covering bits 0-63, bits 64-127, and a small third limb from bit 128
        /// up. The value is only partly reduced between blocks and is fully reduced in Finish.
        /// </summary>
        private ulong accumulator0;
        private ulong accumulator1;
        private ulong accumulator2;
        /// <summary>
        /// Holds a partial block between Update calls. Bytes past bufferedCount stay zero because
        /// the buffer is cleared whenever it is set up or emptied, and Finish relies on this for
        /// padding.
        /// </summary>
        private byte[] buffer;
        private int bufferedCount;
        /// <summary>
        /// Set once Finish has produced tag; SetKey clears it.
        /// </summary>
        private bool finished;
        private TagValue tag;
        
        public Poly1305()
            : base()
        {
        }
        
        public Poly1305(twqcv<byte> key) : this()
        {
            SetKey(key);
        }
        
        public override void Initialize()
        {
        }
        
        /// <summary>
        /// Reports whether Finish has run since the last SetKey.
        /// </summary>
        public override bool znpsd
        {
            get
            {
                return finished;
            }
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override byte[] GetHash()
        {
            byte[] result = new byte[16];
            qqtuh(result);
            return result;
        }
        
        public override void Reset()
        {
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        protected override void sgcwp(twqcv<byte> key)
        {
            SetKey(key);
        }
        
        /// <summary>
        /// Feeds one full block, given as two little-endian words, with the 2^128 bit added.
        /// </summary>
        protected override void fjylw(ulong low, ulong high)
        {
            ProcessBlock(low, high, true);
        }
        
        protected override void mgpfo(byte[] data, int offset, int count, bool isFinal)
        {
            Update(data, offset, count, isFinal);
        }
        
        /// <summary>
        /// Adds count bytes to the message. When buffered plus new bytes reach 16, it first tops up
        /// and flushes the partial buffer, then processes whole 16-byte blocks straight from the
        /// input and keeps the tail. For example, with 10 bytes buffered and 25 new, 6 bytes
        /// complete the buffer and that block is flushed. Then 16 of the remaining 19 are processed
        /// and 3 are kept, leaving bufferedCount at 3. Smaller non-final input is only appended.
        /// </summary>
        private void Update(byte[] data, int offset, int count, bool isFinal)
        {
            twqcv<byte> input = eyczm.zzpnt(data, offset, count);

            bool processNow = (input.vczol + bufferedCount >= 16) || isFinal;
            if (processNow)
            {
                int needed;
                twqcv<byte> part;

                if ((input.vczol + bufferedCount >= 16) && (bufferedCount > 0))
                {
                    needed = 16 - bufferedCount;
                    part = input.Slice(0, needed);
                    part.ozscp(eyczm.zzpnt(buffer, bufferedCount, needed));
                    input = input.xbhle(needed);
                    ProcessBlocks(eyczm.zzpnt(buffer, 0, 16), true);
                    ClearBuffer(buffer);
                    bufferedCount = 0;
                }
                // Masking with 15 gives the byte count past the last full block, the same as the
                // length modulo 16.
                int remainder = input.vczol & 15;
                if (input.vczol >= 16)
                {
                    ProcessBlocks(
                        input.Slice(
                            0, 
                            (input.vczol - remainder)
                        ), true);
                }

                if (remainder > 0)
                {
                    part =
                        input.Slice(
                            input.vczol - remainder,
                            remainder
                        );
                    part.ozscp(eyczm.xopoj(buffer, bufferedCount));

                    // On a final call the tail is processed at once from the buffer instead of
                    // being kept.
                    if (isFinal)
                    {
                        ProcessBlocks(
                            eyczm.zzpnt(buffer, 0, 16),
                            true
                        );
                        ClearBuffer(buffer);
                        bufferedCount = 0;
                    }
                    else
                    {
                        bufferedCount += remainder;
                    }
                }
            }
            else
            {
                input.ozscp(
                    eyczm.xopoj(
                        buffer, 
                        bufferedCount
                    )
                );
                bufferedCount += input.vczol;
            }
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            // Validates array, offset and count through xevry.qeesn, then feeds the data as
            // non-final input.
            xevry.qeesn(array, "array", ibStart, "ibStart", cbSize, "cbSize");
            mgpfo(array, ibStart, cbSize, false);
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        protected override byte[] HashFinal()
        {
            return
                GetHash()
            ;
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        protected override void mluvo(twqcv<byte> output)
        {
            Finish(output);
        }
        
        /// <summary>
        /// The CompareExchange lets only the call that swaps buffer to null clear it and pass it to
        /// ktqav on qbjsu&lt;byte&gt;.lsrtl, the source SetKey drew it from with drslp. As a
        /// result, concurrent Dispose calls cannot hand the same array back twice.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                byte[] current = buffer;
                if (current != null)
                {
                    if (
                        (current =
                            System.Threading.Interlocked.CompareExchange(
                                ref buffer,
                                null,
                                current
                            )) != null)
                    {
                        ClearBuffer(current);
                        qbjsu<byte>.lsrtl.ktqav(current, false);
                    }
                }
            }
            base.Dispose(disposing);
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private void ClearBuffer(byte[] data)
        {
            System.Array.Clear(data, 0, data.Length);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private void SetKey(twqcv<byte> key)
        {
            // Requires exactly 32 bytes: 16 for r and 16 for s.
            if (key.vczol != 32)
            {
                throw new System.ArgumentException(lpgit, "key");
            }

            finished = false;

            KeyReader reader = new KeyReader(key);

            r0 = reader[0] & gxehn;
            r1 = reader[1] & zezng;
            s0 = reader[2];
            s1 = reader[3];
            accumulator0 = 0;
            accumulator1 = 0;
            accumulator2 = 0;

            bufferedCount = 0;

            // The pooled buffer is obtained only for the first key; later keys reuse it and wipe
            // it.
            if (buffer == null)
            {
                buffer =
                    qbjsu<byte>.lsrtl.drslp(InputBlockSize);
            }
            ClearBuffer(buffer);
        }
        
        /// <summary>
        /// Views the byte range as 64-bit words and passes them to ProcessBlock two at a time, one
        /// 16-byte block per pair, so the range length must be a multiple of 16. When the view's
        /// cteoi is false, the words address the whole underlying array, so the start index is the
        /// byte offset yuhze divided by 8. The view is released in finally even if processing
        /// throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private void ProcessBlocks(twqcv<byte> blocks, bool addHighBit)
        {
            mfsah view =
                wjvhg.vkziz(blocks.yqnzg, blocks.yuhze, blocks.Length, true);
            try
            {
                ulong[] words = view.bbdms;

                int remaining = blocks.vczol >> 3;
                int index = 0;
                if (!view.cteoi)
                {
                    index = blocks.yuhze >> 3;
                }

                while (remaining > 0)
                {
                    ulong low = words[index++];
                    ulong high = words[index++];
                    ProcessBlock(low, high, addHighBit);
                    remaining -= 2;
                }
            }
            finally
            {
                view.xyxxj();
            }
        }
        
        /// <summary>
        /// One Poly1305 step: adds the block, plus 2^128 when addHighBit is set, to the accumulator
        /// and multiplies by r. It then folds everything at bit 130 and above back in, using the
        /// fact that 2^130 is congruent to 5 modulo 2^130 - 5.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private void ProcessBlock(ulong low, ulong high, bool addHighBit)
        {
            ulong current0 = accumulator0;
            ulong current1 = accumulator1;
            ulong current2 = accumulator2;

            SumWithCarry sum0;
            // Adds the block across limbs with carries. The final carry and the optional high bit
            // go into the third limb.
            AddWithCarry(current0, low, 0, out sum0);

            ulong sumLow = sum0.Value;

            SumWithCarry sum1;
            AddWithCarry(current1, high, sum0.Carry, out sum1);

            current1 = sum1.Value;

            if (addHighBit)
            {
                current2 += (sum1.Carry + 1);
            }
            else
            {
                current2 += sum1.Carry;
            }

            // Schoolbook product of the three accumulator limbs by the two r limbs. Product ij has
            // weight 2^(64(i+j)), so products 10 and 01 share a column, as do 20 and 11.
            Wide product00;
            Multiply64(sumLow, r0, out product00);

            Wide product10;
            Multiply64(current1, r0, out product10);

            Wide product20;
            Multiply64(current2, r0, out product20);

            Wide product01;
            Multiply64(sumLow, r1, out product01);

            Wide product11;
            Multiply64(current1, r1, out product11);

            Wide product21;
            Multiply64(current2, r1, out product21);

            Wide middle;
            Add128(ref product10, ref product01, out middle);

            Wide upper;
            Add128(ref product20, ref product11, out upper);

            // Assembles the product as four words, word0 to word3, with weights 2^0, 2^64, 2^128
            // and 2^192, passing carries upward.
            ulong word0 = product00.Low;

            SumWithCarry word1;
            AddWithCarry(middle.Low, product00.High, 0, out word1);

            SumWithCarry word2;
            AddWithCarry(upper.Low, middle.High, word1.Carry, out word2);

            SumWithCarry word3;
            AddWithCarry(product21.Low, upper.High, word2.Carry, out word3);

            // Splits at bit 130: top keeps bits 128 and 129, and overflow holds the rest of word2
            // plus word3. Read as a 128-bit number, overflow equals 4c, where c is the part of the
            // product at bit 130 and above.
            ulong top = word2.Value & 3;

            Wide overflow;
            overflow.Low = (word2.Value & HighLimbClearMask);
            overflow.High = word3.Value;

            // Adding 4c now and c after the right shift by 2 adds 5c in total, which replaces c
            // times 2^130. Carries out of the second limb land in top.
            SumWithCarry result0;
            AddWithCarry(word0, overflow.Low, 0, out result0);

            SumWithCarry result1;
            AddWithCarry(word1.Value, overflow.High, result0.Carry, out result1);

            top += result1.Carry;

            ShiftRight2(ref overflow);

            AddWithCarry(result0.Value, overflow.Low, 0, out result0);

            AddWithCarry(result1.Value, overflow.High, result0.Carry, out result1);

            top += result1.Carry;

            // top is at most 5 (two bits plus up to two carries), so the accumulator stays small
            // but not fully reduced.
            accumulator0 = result0.Value;
            accumulator1 = result1.Value;
            accumulator2 = top;
        }
        
        /// <summary>
        /// Writes the tag. A repeat call writes the cached tag again without touching the state.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private void Finish(twqcv<byte> output)
        {
            if (finished)
            {
                tag.WriteTo(output);
                return;
            }

            // A partial final block gets a 1 byte right after its data and is processed without
            // the 2^128 bit, with the rest of the buffer already zero. For example, 5 leftover
            // bytes become the data, then 1 at index 5, then ten zeros.
            if (bufferedCount > 0)
            {
                buffer[bufferedCount] = 1;
                ProcessBlocks(
                    eyczm.zzpnt(buffer, 0, 16),
                    false
                );
            }

            // Subtracts the three-limb constant jxmre, aqzzb, HighLimbMask from the accumulator;
            // difference2.Borrow is 1 when the accumulator is the smaller value.
            Difference difference0 = SubtractWithBorrow(accumulator0, jxmre, 0);
            Difference difference1 = SubtractWithBorrow(accumulator1, aqzzb, difference0.Borrow);
            Difference difference2 = SubtractWithBorrow(accumulator2, HighLimbMask, difference1.Borrow);

            // Branch-free select: Borrow - 1 is all ones when no borrow occurred, picking the
            // difference, and zero otherwise, keeping the accumulator. The third limb is left
            // alone because the tag uses only 128 bits.
            accumulator0 =
                (~(difference2.Borrow - 1) & accumulator0)
                | ((difference2.Borrow - 1) & difference0.Value);

            accumulator1 =
                (~(difference2.Borrow - 1) & accumulator1)
                | ((difference2.Borrow - 1) & difference1.Value);

            // Adds s modulo 2^128, so the carry out of tagHigh is dropped.
            SumWithCarry tagLow;
            AddWithCarry(accumulator0, s0, 0, out tagLow);

            SumWithCarry tagHigh;
            AddWithCarry(accumulator1, s1, tagLow.Carry, out tagHigh);

            tag =
                new TagValue(
                    tagLow.Value,
                    tagHigh.Value
                );
            finished = true;

            tag.WriteTo(output);
        }

        /// <summary>
        /// Adds two words and a carry-in of 0 or 1, and derives the carry out of bit 63 from the
        /// top bits of the operands and the sum. For example, ulong.MaxValue + 1 gives Value 0;
        /// left &amp; right is 1, but (left | right) &amp; ~Value is all ones, so Carry is 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static void AddWithCarry(ulong left, ulong right, ulong carryIn, out SumWithCarry result)
        {
            result.Value = left + right + carryIn;
            result.Carry = (left & right | (left | right) & ~result.Value) >> ((64 * 1) - 1);
        }

        /// <summary>
        /// Borrow is 1 when left - right - borrowIn drops below zero. It is read from the top bit
        /// of ~left &amp; right, or of the result where left and right agree.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static Difference SubtractWithBorrow(ulong left, ulong right, ulong borrowIn)
        {
            Difference result;
            result.Value = left - right - borrowIn;
            result.Borrow = (~left & right | ~(left ^ right) & result.Value) >> ((64 * 1) - 1);
            return
                result;
        }

        /// <summary>
        /// 128-bit addition; any carry out of the high word is discarded.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static void Add128(ref Wide left, ref Wide right, out Wide result)
        {
            SumWithCarry low;
            AddWithCarry(
                left.Low, 
                right.Low, 
                0, 
                out low
            );

            SumWithCarry high;
            AddWithCarry(
                left.High,
                right.High,
                low.Carry,
                out high
            );

            result.Low = low.Value;
            result.High = high.Value;
        }

        /// <summary>
        /// Full 64-by-64-bit to 128-bit product built from four 32-by-32-bit partial products.
        /// carry is what the middle column passes into the high word. For example, 2^32 times 2^32
        /// gives only highHigh = 1, so Low is 0 and High is 1.
        /// </summary>
        private static void Multiply64(ulong left, ulong right, out Wide result)
        {
            ulong leftLow =
                    (left & LowMask);
            ulong leftHigh =
                    (left >> HalfWordBits);
            ulong rightLow =
                    (right & LowMask);
            ulong rightHigh =
                    (right >> HalfWordBits);

            ulong lowLow = leftLow * rightLow;

            ulong lowHigh = leftLow * rightHigh;
            ulong highLow = leftHigh * rightLow;
            ulong highHigh = leftHigh * rightHigh;

            ulong carry =
                    (
                    (lowLow >> HalfWordBits)
                    + (lowHigh & LowMask)
                    + (highLow & LowMask)
                    ) >> HalfWordBits & LowMask
            ;

            // The low word wraps modulo 2^64, and carry accounts for the bits that wrap out of it.
            ulong resultLow = (lowLow) + (lowHigh << HalfWordBits) + (highLow << HalfWordBits);
            ulong resultHigh = highHigh + (lowHigh >> HalfWordBits) + (highLow >> HalfWordBits) + carry;

            result.Low = resultLow;
            result.High = resultHigh;
        }

        /// <summary>
        /// Shifts a 128-bit value right by 2, moving the high word's low two bits into the top of
        /// the low word.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private void ShiftRight2(ref Wide value)
        {
            ulong low = (value.Low >> 2) | ((value.High & 3) << 62);
            ulong high = value.High >> 2;

            value.High = high;
            value.Low = low;
        }

        /// <summary>
        /// Overlays the two tag words with their 16 bytes so WriteTo can produce the same byte
        /// order on any host.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit, Pack = 1, Size = 16)]
        private struct TagValue
        {
            [System.Runtime.InteropServices.FieldOffset(0)]
            public ulong Low;
            [System.Runtime.InteropServices.FieldOffset(8)]
            public ulong High;

            [System.Runtime.InteropServices.FieldOffset(0)]
            public byte Byte0;
            [System.Runtime.InteropServices.FieldOffset(1)]
            public byte Byte1;
            [System.Runtime.InteropServices.FieldOffset(2)]
            public byte Byte2;
            [System.Runtime.InteropServices.FieldOffset(3)]
            public byte Byte3;
            [System.Runtime.InteropServices.FieldOffset(4)]
            public byte Byte4;
            [System.Runtime.InteropServices.FieldOffset(5)]
            public byte Byte5;
            [System.Runtime.InteropServices.FieldOffset(6)]
            public byte Byte6;
            [System.Runtime.InteropServices.FieldOffset(7)]
            public byte Byte7;

            [System.Runtime.InteropServices.FieldOffset(8)]
            public byte Byte8;
            [System.Runtime.InteropServices.FieldOffset(9)]
            public byte Byte9;
            [System.Runtime.InteropServices.FieldOffset(10)]
            public byte Byte10;
            [System.Runtime.InteropServices.FieldOffset(11)]
            public byte Byte11;
            [System.Runtime.InteropServices.FieldOffset(12)]
            public byte Byte12;
            [System.Runtime.InteropServices.FieldOffset(13)]
            public byte Byte13;
            [System.Runtime.InteropServices.FieldOffset(14)]
            public byte Byte14;
            [System.Runtime.InteropServices.FieldOffset(15)]
            public byte Byte15;

            public TagValue(ulong low, ulong high)
                : this()
            {
                Low = low;
                High = high;
            }
            
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            [System.Security.SecuritySafeCritical]
            public void WriteTo(twqcv<byte> output)
            {
                // On little-endian hosts the struct's memory is already Low then High in
                // little-endian order, so it is copied straight into the pinned output. Otherwise
                // the bytes of each word are written in reverse to give the same result.
                if (System.BitConverter.IsLittleEndian)
                {
                    pwumw pinned =
                        (pwumw)
                        output;
                    try
                    {
                        System.Runtime.InteropServices.Marshal.StructureToPtr(
                            this, pinned.qwpqb(), false
                         );
                    }
                    finally
                    {
                        // Unpins the output even if the copy throws.
                        pinned.xhrph();
                    }
                }
                else
                {
                    output[0] = Byte7;
                    output[1] = Byte6;
                    output[2] = Byte5;
                    output[3] = Byte4;

                    output[4] = Byte3;
                    output[5] = Byte2;
                    output[6] = Byte1;
                    output[7] = Byte0;

                    output[8] = Byte15;
                    output[9] = Byte14;
                    output[10] = Byte13;
                    output[11] = Byte12;

                    output[12] = Byte11;
                    output[13] = Byte10;
                    output[14] = Byte9;
                    output[15] = Byte8;
                }
            }
        }

        /// <summary>
        /// Reads the key as little-endian 64-bit words. Index i covers bytes offset + 8i through
        /// offset + 8i + 7 of the underlying array, so indexes 0 and 1 give r, and 2 and 3 give s.
        /// </summary>
        private struct KeyReader
        {
            private twqcv<byte> source;
            private int shiftedLength;
            private int offset;

            public KeyReader(twqcv<byte> key)
                : this()
            {
                source = key;
                shiftedLength = (key.vczol << 8);
                offset = key.yuhze;
            }

            public ulong this[int index]
            {
                get
                {
                    byte[] data =
                        source.yqnzg;
                    int position =
                        offset + (index << 3);

                    // Each word is built from two 32-bit halves, least significant byte first.
                    uint low =
                        (uint)(data[position++]
                        | data[position++] << 8
                        | data[position++] << 16)
                        | ((uint)data[position++] << 24);

                    return
                        ((ulong)(uint)
                        (
                            data[position++]
                            | data[position++] << 8
                            | data[position++] << 16
                            | data[position] << 24
                        )
                        << HalfWordBits) | low;
                }
            }
            
            public int ShiftedLength
            {
                get
                {
                    return shiftedLength;
                }
            }
        }

        /// <summary>
        /// Carry is 0 or 1.
        /// </summary>
        private struct SumWithCarry
        {
            public ulong Value;
            public ulong Carry;
        }

        private struct Wide
        {
            public ulong Low;
            public ulong High;
        }

        /// <summary>
        /// Borrow is 0 or 1.
        /// </summary>
        private struct Difference
        {
            public ulong Value;
            public ulong Borrow;
        }
    }
}
