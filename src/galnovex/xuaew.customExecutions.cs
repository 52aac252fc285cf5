/*
 * Supplies the block arithmetic behind Hash and the string-facing entry points.
 * GetReferenceBlockIndex maps a 64-bit pseudo-random value to the absolute index of the block to
 * mix in. FillBlock and FillBlockXor XOR two blocks, run PermuteBlock over the result and fold it
 * back into the output. HashLong stretches an input to any output length with chained tlqjl
 * digests. HashEncoded and Verify both go through ComputeHash, which calls Hash and then either
 * encodes the tag with the salt and configuration or compares it with an expected tag.
 */
using System.Security.Cryptography;
using System;


using System.Runtime.CompilerServices;


namespace galnovex
{
    internal static partial class Argon2
    {
        /// <summary>
        /// Keeps the low 32 bits of a ulong. It is used for the low halves in the mixing multiply
        /// and for the low word of the pseudo-random value.
        /// </summary>
        private const ulong Mask32 = 4294967295;
        private const int SegmentCountShift = 2;
        private const int LaneLengthShift = 2;
        private const int MinimumMemoryBlocksShift = 3;
        private const int MultiplicationShift = 1;


        /// <summary>
        /// Splits pseudoRandom: the high 32 bits pick the reference lane, and the low 32 bits pick
        /// a position inside the allowed reference area. The square-then-scale step biases the pick
        /// toward the end of the area, the most recently written blocks. Returns an absolute index
        /// into memory.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static int GetReferenceBlockIndex(ulong pseudoRandom, int pass, int laneNumber, int currentSegment, int currentIndex,
            int blockCountInSegment, int laneLength, int laneCount)
        {
            var u64 = (uint)(pseudoRandom >> 32);
            bool sameIndex = false;

            bool passFirst = pass == 0;
            // refLane is the high word mod the lane count; with 2 lanes, a high word of 3 gives
            // lane 1.
            int refLane = (int)(u64 % (uint)laneCount);
            if (laneNumber == refLane)
            {
                sameIndex = true;
            }

            // Pass 0, segment 0 has no completed segment in any lane, so the reference is forced
            // into the current lane.
            if (passFirst && currentSegment == 0)
            {
                refLane = laneNumber;
                sameIndex = true;
            }

            // In pass 0, the area covers the currentSegment segments already done; in later passes
            // it covers the three segments other than the current one. For the current lane,
            // blocks already written in this segment are added, minus one for the immediately
            // previous block. For another lane, one block is subtracted only at currentIndex 0.
            int referenceAreaSize = (passFirst ? currentSegment : 3) * blockCountInSegment;

            // Later passes start the area just after the current segment and wrap around: segment
            // 3 gives (3 + 1) & 3 = 0.
            int startPosition = passFirst
                ? 0
                : ((currentSegment + 1) & 0x3) * blockCountInSegment;

            // In pass 0, segment 0, at currentIndex 2 the area is 0 + 2 − 1 = 1, so every value
            // returns the lane's block 0.
            if (sameIndex || (passFirst && currentSegment == 0))
            {
                referenceAreaSize += currentIndex;
            }

            if (sameIndex || currentIndex == 0)
            {
                referenceAreaSize--;
            }

            // random is below 2^32, so its square fits in 64 bits. After >> 32 it is below 2^32
            // again, and multiplying by referenceAreaSize, which is below 2^31, still fits.
            ulong random = pseudoRandom & Mask32;

            random *= random;

            random >>= 32;

            random *= (ulong)referenceAreaSize;

            random >>= 32;

            // random now lies in 1..referenceAreaSize, counted back from the end of the area.
            random++;

            int offset = refLane * laneLength;
            // Example: pass 1, lane 0, segment 2, segment length 12, lane length 48, 2 lanes,
            // index 5, high word 3, low word 2^31. That gives refLane 1, area 36 and start 36.
            // Then 2^31 squared >> 32 is 2^30, × 36 >> 32 is 9, and + 1 is 10. So 36 + 36 − 10 =
            // 62, 62 mod 48 = 14, and the result is 48 + 14 = 62.
            ulong nextOffset = (ulong)startPosition + (ulong)referenceAreaSize - random;
            int newOffset = offset + (int)(nextOffset % (ulong)laneLength);

            return newOffset;
        }

        /// <summary>
        /// Sets output to R xor P(R), where R = left xor right and P is PermuteBlock. tempBlock
        /// keeps a copy of R while output is overwritten. Because output[i] is written only after
        /// left[i] and right[i] are read, output may be the same block as right. If any array has
        /// fewer than 128 entries, nothing is written.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static void FillBlock(twqcv<ulong> left, twqcv<ulong> right, twqcv<ulong> output)
        {
            ulong[] leftArray = left.yqnzg;
            ulong[] rightArray = right.yqnzg;
            ulong[] outputArray = output.yqnzg;
            // Scratch space for R, cleared and handed back through ktqav in finally.
            ulong[] rentedBlock = qbjsu<ulong>.lsrtl.drslp(QwordsInBlock);
            ulong[] tempBlock = rentedBlock;
            try
            {
                if ((uint)leftArray.Length > 127u && (uint)rightArray.Length > 127u && (uint)outputArray.Length > 127u)
                {
                    int i = 0;
                    while (i < QwordsInBlock)
                    {
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] = tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] = tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] = tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] = tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] = tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] = tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] = tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] = tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] = tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] = tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] = tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] = tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] = tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] = tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] = tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] = tempBlock[i++];
                    }

                    // PermuteBlock changes tempBlock in place. XORing it onto output, which
                    // already holds R, yields R xor P(R).
                    PermuteBlock(tempBlock);
                    int j = 0;
                    while (j < QwordsInBlock)
                    {
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                    }
                }
            }
            finally
            {
                Array.Clear(rentedBlock, 0, rentedBlock.Length);
                qbjsu<ulong>.lsrtl.ktqav(rentedBlock, false);
            }
        }

        /// <summary>
        /// Same as FillBlock, except output keeps its old contents and ends as old xor R xor P(R).
        /// Hash uses it for every block from pass 0 on, so each block accumulates over whatever it
        /// held before.
        /// </summary>
        private static void FillBlockXor(twqcv<ulong> left, twqcv<ulong> right, twqcv<ulong> output)
        {
            ulong[] leftArray = left.yqnzg;
            ulong[] rightArray = right.yqnzg;
            ulong[] outputArray = output.yqnzg;
            ulong[] rentedBlock = qbjsu<ulong>.lsrtl.drslp(QwordsInBlock);
            ulong[] tempBlock = rentedBlock;
            try
            {
                if ((uint)leftArray.Length > 127u && (uint)rightArray.Length > 127u && (uint)outputArray.Length > 127u)
                {
                    int i = 0;
                    while (i < QwordsInBlock)
                    {
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] ^= tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] ^= tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] ^= tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] ^= tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] ^= tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] ^= tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] ^= tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] ^= tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] ^= tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] ^= tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] ^= tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] ^= tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] ^= tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] ^= tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] ^= tempBlock[i++];
                        tempBlock[i] = leftArray[i] ^ rightArray[i];
                        outputArray[i] ^= tempBlock[i++];
                    }

                    PermuteBlock(tempBlock);
                    int j = 0;
                    while (j < QwordsInBlock)
                    {
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                        outputArray[j] ^= tempBlock[j++];
                    }
                }
            }
            finally
            {
                Array.Clear(rentedBlock, 0, rentedBlock.Length);
                qbjsu<ulong>.lsrtl.ktqav(rentedBlock, false);
            }
        }

        /// <summary>
        /// Computes a tag of outputHashSize bytes and returns the string fxxmc.bmmlk builds from
        /// the salt, configuration and tag. No expected tag is passed, so ComputeHash takes its
        /// encoding branch.
        /// </summary>
        public static string HashEncoded(twqcv<byte> password, twqcv<byte> secretValue, twqcv<byte> salt, twqcv<byte> associatedData,
            int outputHashSize, ivlhs argon2Configuration)
        {
            return ComputeHash(password, secretValue, salt, associatedData, outputHashSize, argon2Configuration).gnjpj;
        }

        /// <summary>
        /// nleew.znmrx reads the configuration, salt and expected tag back out of encodedHash. The
        /// tag is recomputed at the expected tag's length, and the result of aqjgp.spaua's
        /// comparison is returned.
        /// </summary>
        public static bool Verify(twqcv<byte> password, twqcv<byte> secretValue, string encodedHash, twqcv<byte> associatedData)
        {
            ivlhs argon2Configuration = nleew.znmrx(encodedHash, out byte[] salt, out byte[] expectedHash);
            return ComputeHash(password, secretValue, (twqcv<byte>)salt, associatedData, expectedHash.Length, argon2Configuration, (twqcv<byte>)expectedHash).xhvmi;
        }

        /// <summary>
        /// Fills one of two result fields: gnjpj when expectedHash.uvgli holds, otherwise xhvmi.
        /// outputHashSize is checked here before the output buffer is obtained.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static bmtlk ComputeHash(twqcv<byte> password, twqcv<byte> secretValue, twqcv<byte> salt,
            twqcv<byte> associatedData, int outputHashSize, ivlhs argon2Configuration, twqcv<byte> expectedHash = default(twqcv<byte>))
        {
            if (outputHashSize < 4)
            {
                throw new global::System.ArgumentOutOfRangeException(nameof(outputHashSize), OutputHashSizeMessage);
            }

            byte[] outputArray = null;


            bmtlk result = default(bmtlk);
            try
            {
                outputArray = qbjsu<byte>.lsrtl.drslp(outputHashSize);
                // outputHash covers exactly outputHashSize bytes. Its length is the tag length
                // Hash writes into the seed, so it must equal the request.
                twqcv<byte> outputHash = eyczm.ruzyn<byte>(outputArray, 0, outputHashSize);
                if (outputArray != null)
                {
                    hhgja.xmfuw<byte>(outputHash);
                }

                Hash(password, secretValue, salt, associatedData, argon2Configuration, outputHash);

                if (expectedHash.uvgli)
                {
                    result.gnjpj = fxxmc.bmmlk(salt, argon2Configuration, outputHash);

                    return result;
                }

                result.xhvmi = aqjgp.spaua(outputHash, expectedHash);

                return result;
            }
            finally
            {
                // The tag bytes are cleared before the array is handed back, so only the encoded
                // string or the boolean leaves this method.
                if (outputArray != null)
                {
                    Array.Clear(outputArray, 0, outputArray.Length);
                    qbjsu<byte>.lsrtl.ktqav(outputArray, false);
                }
            }
        }


        /// <summary>
        /// Two rounds of 8 mixes, each mix over 16 ulongs. The first round takes each run of 16
        /// consecutive ulongs; the second takes pairs at offsets i, i+16 up to i+112. Each mix
        /// works a 4×4 grid by columns and then by diagonals. Arrays shorter than 128 entries are
        /// left unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static void PermuteBlock(ulong[] block)
        {
            if ((uint)block.Length > 127u)
            {
                for (int i = 0; i < QwordsInBlock; i += 16)
                {
                    var v15 = block[i + 15];
                    var v0 = block[i];
                    var v1 = block[i + 1];
                    var v2 = block[i + 2];
                    var v3 = block[i + 3];
                    var v4 = block[i + 4];
                    var v5 = block[i + 5];
                    var v6 = block[i + 6];
                    var v7 = block[i + 7];
                    var v8 = block[i + 8];
                    var v9 = block[i + 9];
                    var v10 = block[i + 10];
                    var v11 = block[i + 11];
                    var v12 = block[i + 12];
                    var v13 = block[i + 13];
                    var v14 = block[i + 14];
                    // Add with a multiply: a += b + 2 × lo(a) × lo(b), mod 2^64. For a = 3 and b =
                    // 5 this gives 3 + 5 + 30 = 38.
                    v0 += v4 + ((v0 & Mask32) * (v4 & Mask32) << 1);
                    v12 ^= v0;
                    // Rotations by 32, 24, 16 and 63 follow the adds. XOR can join the two shifted
                    // halves because their bits never overlap.
                    v12 = (v12 >> 32) ^ (v12 << 32); // ror64
                    v8 += v12 + ((v8 & Mask32) * (v12 & Mask32) << 1);
                    v4 ^= v8;
                    v4 = (v4 >> 24) ^ (v4 << 40); // ror64
                    v0 += v4 + ((v0 & Mask32) * (v4 & Mask32) << 1);
                    v12 ^= v0;
                    v12 = (v12 >> 16) ^ (v12 << 48); // ror64
                    v8 += v12 + ((v8 & Mask32) * (v12 & Mask32) << 1);
                    v4 ^= v8;
                    v4 = (v4 >> 63) ^ (v4 << 1); // ror64
                    v1 += v5 + ((v1 & Mask32) * (v5 & Mask32) << 1);
                    v13 ^= v1;
                    v13 = (v13 >> 32) ^ (v13 << 32); // ror64
                    v9 += v13 + ((v9 & Mask32) * (v13 & Mask32) << 1);
                    v5 ^= v9;
                    v5 = (v5 >> 24) ^ (v5 << 40); // ror64
                    v1 += v5 + ((v1 & Mask32) * (v5 & Mask32) << 1);
                    v13 ^= v1;
                    v13 = (v13 >> 16) ^ (v13 << 48); // ror64
                    v9 += v13 + ((v9 & Mask32) * (v13 & Mask32) << 1);
                    v5 ^= v9;
                    v5 = (v5 >> 63) ^ (v5 << 1); // ror64
                    v2 += v6 + ((v2 & Mask32) * (v6 & Mask32) << 1);
                    v14 ^= v2;
                    v14 = (v14 >> 32) ^ (v14 << 32); // ror64
                    v10 += v14 + ((v10 & Mask32) * (v14 & Mask32) << 1);
                    v6 ^= v10;
                    v6 = (v6 >> 24) ^ (v6 << 40); // ror64
                    v2 += v6 + ((v2 & Mask32) * (v6 & Mask32) << 1);
                    v14 ^= v2;
                    v14 = (v14 >> 16) ^ (v14 << 48); // ror64
                    v10 += v14 + ((v10 & Mask32) * (v14 & Mask32) << 1);
                    v6 ^= v10;
                    v6 = (v6 >> 63) ^ (v6 << 1); // ror64
                    v3 += v7 + ((v3 & Mask32) * (v7 & Mask32) << 1);
                    v15 ^= v3;
                    v15 = (v15 >> 32) ^ (v15 << 32); // ror64
                    v11 += v15 + ((v11 & Mask32) * (v15 & Mask32) << 1);
                    v7 ^= v11;
                    v7 = (v7 >> 24) ^ (v7 << 40); // ror64
                    v3 += v7 + ((v3 & Mask32) * (v7 & Mask32) << 1);
                    v15 ^= v3;
                    v15 = (v15 >> 16) ^ (v15 << 48); // ror64
                    v11 += v15 + ((v11 & Mask32) * (v15 & Mask32) << 1);
                    v7 ^= v11;
                    v7 = (v7 >> 63) ^ (v7 << 1); // ror64
                    // Second half of the mix: the same steps on the diagonals (0,5,10,15),
                    // (1,6,11,12), (2,7,8,13) and (3,4,9,14).
                    v0 += v5 + ((v0 & Mask32) * (v5 & Mask32) << 1);
                    v15 ^= v0;
                    v15 = (v15 >> 32) ^ (v15 << 32); // ror64
                    v10 += v15 + ((v10 & Mask32) * (v15 & Mask32) << 1);
                    v5 ^= v10;
                    v5 = (v5 >> 24) ^ (v5 << 40); // ror64
                    v0 += v5 + ((v0 & Mask32) * (v5 & Mask32) << 1);
                    v15 ^= v0;
                    v15 = (v15 >> 16) ^ (v15 << 48); // ror64
                    v10 += v15 + ((v10 & Mask32) * (v15 & Mask32) << 1);
                    v5 ^= v10;
                    v5 = (v5 >> 63) ^ (v5 << 1); // ror64
                    v1 += v6 + ((v1 & Mask32) * (v6 & Mask32) << 1);
                    v12 ^= v1;
                    v12 = (v12 >> 32) ^ (v12 << 32); // ror64
                    v11 += v12 + ((v11 & Mask32) * (v12 & Mask32) << 1);
                    v6 ^= v11;
                    v6 = (v6 >> 24) ^ (v6 << 40); // ror64
                    v1 += v6 + ((v1 & Mask32) * (v6 & Mask32) << 1);
                    v12 ^= v1;
                    v12 = (v12 >> 16) ^ (v12 << 48); // ror64
                    v11 += v12 + ((v11 & Mask32) * (v12 & Mask32) << 1);
                    v6 ^= v11;
                    v6 = (v6 >> 63) ^ (v6 << 1); // ror64
                    v2 += v7 + ((v2 & Mask32) * (v7 & Mask32) << 1);
                    v13 ^= v2;
                    v13 = (v13 >> 32) ^ (v13 << 32); // ror64
                    v8 += v13 + ((v8 & Mask32) * (v13 & Mask32) << 1);
                    v7 ^= v8;
                    v7 = (v7 >> 24) ^ (v7 << 40); // ror64
                    v2 += v7 + ((v2 & Mask32) * (v7 & Mask32) << 1);
                    v13 ^= v2;
                    v13 = (v13 >> 16) ^ (v13 << 48); // ror64
                    v8 += v13 + ((v8 & Mask32) * (v13 & Mask32) << 1);
                    v7 ^= v8;
                    v7 = (v7 >> 63) ^ (v7 << 1); // ror64
                    v3 += v4 + ((v3 & Mask32) * (v4 & Mask32) << 1);
                    v14 ^= v3;
                    v14 = (v14 >> 32) ^ (v14 << 32); // ror64
                    v9 += v14 + ((v9 & Mask32) * (v14 & Mask32) << 1);
                    v4 ^= v9;
                    v4 = (v4 >> 24) ^ (v4 << 40);
                    v3 += v4 + ((v3 & Mask32) * (v4 & Mask32) << 1);
                    v14 ^= v3;
                    v14 = (v14 >> 16) ^ (v14 << 48);
                    v9 += v14 + ((v9 & Mask32) * (v14 & Mask32) << 1);
                    v4 ^= v9;
                    v4 = (v4 >> 63) ^ (v4 << 1);
                    block[i] = v0;
                    block[i + 1] = v1;
                    block[i + 2] = v2;
                    block[i + 3] = v3;
                    block[i + 4] = v4;
                    block[i + 5] = v5;
                    block[i + 6] = v6;
                    block[i + 7] = v7;
                    block[i + 8] = v8;
                    block[i + 9] = v9;
                    block[i + 10] = v10;
                    block[i + 11] = v11;
                    block[i + 12] = v12;
                    block[i + 13] = v13;
                    block[i + 14] = v14;
                    block[i + 15] = v15;
                }

                // Column round: i = 0 takes positions 0, 1, 16, 17 through 112, 113, and i = 14
                // takes 14, 15, 30, 31 through 126, 127.
                for (int i = 0; i < 16; i += 2)
                {
                    var v15 = block[i + 113];
                    var v0 = block[i];
                    var v1 = block[i + 1];
                    var v2 = block[i + 16];
                    var v3 = block[i + 17];
                    var v4 = block[i + 32];
                    var v5 = block[i + 33];
                    var v6 = block[i + 48];
                    var v7 = block[i + 49];
                    var v8 = block[i + 64];
                    var v9 = block[i + 65];
                    var v10 = block[i + 80];
                    var v11 = block[i + 81];
                    var v12 = block[i + 96];
                    var v13 = block[i + 97];
                    var v14 = block[i + 112];
                    v0 += v4 + ((v0 & Mask32) * (v4 & Mask32) << 1);
                    v12 ^= v0;
                    v12 = (v12 >> 32) ^ (v12 << 32);
                    v8 += v12 + ((v8 & Mask32) * (v12 & Mask32) << 1);
                    v4 ^= v8;
                    v4 = (v4 >> 24) ^ (v4 << 40);
                    v0 += v4 + ((v0 & Mask32) * (v4 & Mask32) << 1);
                    v12 ^= v0;
                    v12 = (v12 >> 16) ^ (v12 << 48);
                    v8 += v12 + ((v8 & Mask32) * (v12 & Mask32) << 1);
                    v4 ^= v8;
                    v4 = (v4 >> 63) ^ (v4 << 1);
                    v1 += v5 + ((v1 & Mask32) * (v5 & Mask32) << 1);
                    v13 ^= v1;
                    v13 = (v13 >> 32) ^ (v13 << 32);
                    v9 += v13 + ((v9 & Mask32) * (v13 & Mask32) << 1);
                    v5 ^= v9;
                    v5 = (v5 >> 24) ^ (v5 << 40);
                    v1 += v5 + ((v1 & Mask32) * (v5 & Mask32) << 1);
                    v13 ^= v1;
                    v13 = (v13 >> 16) ^ (v13 << 48);
                    v9 += v13 + ((v9 & Mask32) * (v13 & Mask32) << 1);
                    v5 ^= v9;
                    v5 = (v5 >> 63) ^ (v5 << 1);
                    v2 += v6 + ((v2 & Mask32) * (v6 & Mask32) << 1);
                    v14 ^= v2;
                    v14 = (v14 >> 32) ^ (v14 << 32);
                    v10 += v14 + ((v10 & Mask32) * (v14 & Mask32) << 1);
                    v6 ^= v10;
                    v6 = (v6 >> 24) ^ (v6 << 40);
                    v2 += v6 + ((v2 & Mask32) * (v6 & Mask32) << 1);
                    v14 ^= v2;
                    v14 = (v14 >> 16) ^ (v14 << 48);
                    v10 += v14 + ((v10 & Mask32) * (v14 & Mask32) << 1);
                    v6 ^= v10;
                    v6 = (v6 >> 63) ^ (v6 << 1);
                    v3 += v7 + ((v3 & Mask32) * (v7 & Mask32) << 1);
                    v15 ^= v3;
                    v15 = (v15 >> 32) ^ (v15 << 32);
                    v11 += v15 + ((v11 & Mask32) * (v15 & Mask32) << 1);
                    v7 ^= v11;
                    v7 = (v7 >> 24) ^ (v7 << 40);
                    v3 += v7 + ((v3 & Mask32) * (v7 & Mask32) << 1);
                    v15 ^= v3;
                    v15 = (v15 >> 16) ^ (v15 << 48);
                    v11 += v15 + ((v11 & Mask32) * (v15 & Mask32) << 1);
                    v7 ^= v11;
                    v7 = (v7 >> 63) ^ (v7 << 1);
                    v0 += v5 + ((v0 & Mask32) * (v5 & Mask32) << 1);
                    v15 ^= v0;
                    v15 = (v15 >> 32) ^ (v15 << 32);
                    v10 += v15 + ((v10 & Mask32) * (v15 & Mask32) << 1);
                    v5 ^= v10;
                    v5 = (v5 >> 24) ^ (v5 << 40);
                    v0 += v5 + ((v0 & Mask32) * (v5 & Mask32) << 1);
                    v15 ^= v0;
                    v15 = (v15 >> 16) ^ (v15 << 48);
                    v10 += v15 + ((v10 & Mask32) * (v15 & Mask32) << 1);
                    v5 ^= v10;
                    v5 = (v5 >> 63) ^ (v5 << 1);
                    v1 += v6 + ((v1 & Mask32) * (v6 & Mask32) << 1);
                    v12 ^= v1;
                    v12 = (v12 >> 32) ^ (v12 << 32);
                    v11 += v12 + ((v11 & Mask32) * (v12 & Mask32) << 1);
                    v6 ^= v11;
                    v6 = (v6 >> 24) ^ (v6 << 40);
                    v1 += v6 + ((v1 & Mask32) * (v6 & Mask32) << 1);
                    v12 ^= v1;
                    v12 = (v12 >> 16) ^ (v12 << 48);
                    v11 += v12 + ((v11 & Mask32) * (v12 & Mask32) << 1);
                    v6 ^= v11;
                    v6 = (v6 >> 63) ^ (v6 << 1);
                    v2 += v7 + ((v2 & Mask32) * (v7 & Mask32) << 1);
                    v13 ^= v2;
                    v13 = (v13 >> 32) ^ (v13 << 32);
                    v8 += v13 + ((v8 & Mask32) * (v13 & Mask32) << 1);
                    v7 ^= v8;
                    v7 = (v7 >> 24) ^ (v7 << 40);
                    v2 += v7 + ((v2 & Mask32) * (v7 & Mask32) << 1);
                    v13 ^= v2;
                    v13 = (v13 >> 16) ^ (v13 << 48);
                    v8 += v13 + ((v8 & Mask32) * (v13 & Mask32) << 1);
                    v7 ^= v8;
                    v7 = (v7 >> 63) ^ (v7 << 1);
                    v3 += v4 + ((v3 & Mask32) * (v4 & Mask32) << 1);
                    v14 ^= v3;
                    v14 = (v14 >> 32) ^ (v14 << 32);
                    v9 += v14 + ((v9 & Mask32) * (v14 & Mask32) << 1);
                    v4 ^= v9;
                    v4 = (v4 >> 24) ^ (v4 << 40);
                    v3 += v4 + ((v3 & Mask32) * (v4 & Mask32) << 1);
                    v14 ^= v3;
                    v14 = (v14 >> 16) ^ (v14 << 48);
                    v9 += v14 + ((v9 & Mask32) * (v14 & Mask32) << 1);
                    v4 ^= v9;
                    v4 = (v4 >> 63) ^ (v4 << 1);
                    // Values are written back to the same positions they were read from, so each
                    // ulong belongs to one group per round.
                    block[i] = v0;
                    block[i + 1] = v1;
                    block[i + 16] = v2;
                    block[i + 17] = v3;
                    block[i + 32] = v4;
                    block[i + 33] = v5;
                    block[i + 48] = v6;
                    block[i + 49] = v7;
                    block[i + 64] = v8;
                    block[i + 65] = v9;
                    block[i + 80] = v10;
                    block[i + 81] = v11;
                    block[i + 96] = v12;
                    block[i + 97] = v13;
                    block[i + 112] = v14;
                    block[i + 113] = v15;
                }
            }
        }

        /// <summary>
        /// Variable-length hash. For up to 64 bytes it takes one tlqjl digest of the 4-byte output
        /// length and the input, sized to the output. For longer outputs it makes a 64-byte digest
        /// V1, then V2 as the digest of V1, and so on. Each V is written 32 bytes after the
        /// previous one, so only the first 32 bytes of each survive, and the last digest is sized
        /// to fill the tail.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static void HashLong(twqcv<byte> input, twqcv<byte> output)
        {
            byte[] array = qbjsu<byte>.lsrtl.drslp(4);
            twqcv<byte> uint32Buffer = eyczm.zzpnt<byte>(array, 0, 4);

            // The prefix is the output length, not the input length.
            LittleEndian.WriteUInt32(uint32Buffer, (uint)output.vczol);

            if (output.vczol <= PrehashDigestLength)
            {
                tlqjl.yrsxj hash = tlqjl.vbqcb(twqcv<byte>.nmkwy, output.vczol);

                try
                {
                    tlqjl.eraib(ref hash, uint32Buffer);
                    tlqjl.eraib(ref hash, input);
                    tlqjl.hvnnd(ref hash, output);
                }
                finally
                {
                    Array.Clear(array, 0, array.Length);
                    qbjsu<byte>.lsrtl.ktqav(array, false);
                    hash.ruevn();
                }

                return;
            }


            const int halfLength = 32;
            // hashCount is ceil(T / 32) − 2. For T = 100 it is (100 + 31) / 32 − 2 = 2: V1 lands
            // at 0–63, V2 at 32–95, and a final 36-byte digest at 64–99. For T = 1024 there are 30
            // full digests and a final 64-byte one at 960.
            int hashCount = ((output.vczol + (halfLength - 1)) / halfLength) - 2;

            twqcv<byte> span = output.Slice(0, PrehashDigestLength);
            twqcv<byte> inputData = input;
            tlqjl.yrsxj hashState = tlqjl.vbqcb(twqcv<byte>.nmkwy, PrehashDigestLength);

            try
            {
                tlqjl.eraib(ref hashState, uint32Buffer);
                tlqjl.eraib(ref hashState, inputData);
                tlqjl.hvnnd(ref hashState, span);

                inputData = span;
                // The first chained output begins at byte 32, over the second half of V1.
                int size = Math.Min(PrehashDigestLength, output.vczol - halfLength);
                span = output.Slice(halfLength, size);
                for (int j = 1; j < hashCount; ++j)
                {
                    // inputData and span overlap by 32 bytes, so this relies on rfnje reading all
                    // of inputData before writing span.
                    tlqjl.rfnje(inputData, twqcv<byte>.nmkwy, span);

                    inputData = span;

                    int offset = (j + 1) * halfLength;
                    int nextSize = Math.Min(PrehashDigestLength, output.vczol - offset);

                    span = output.Slice(offset, nextSize);
                }
            }
            finally
            {
                Array.Clear(array, 0, array.Length);
                qbjsu<byte>.lsrtl.ktqav(array, false);
                hashState.ruevn();
            }

            // Final digest, sized by span. It runs after the finally block, which touched only the
            // length buffer and hashState, neither of which is used here.
            tlqjl.rfnje(inputData, twqcv<byte>.nmkwy, span);
        }


        /// <summary>
        /// Writes value into destination's backing array at its yuhze offset through aqjgp.abaeq.
        /// Callers here pass 4-byte spans.
        /// </summary>
        internal class LittleEndian
        {
            public static void WriteUInt32(twqcv<byte> destination, uint value)
            {
                aqjgp.abaeq(destination.yqnzg, destination.yuhze, value);
            }
        }
    }
}
