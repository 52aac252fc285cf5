/*
 * Derives an Argon2 tag from a password, salt, optional secret value and associated data. Hash
 * validates the configuration and sizes the block matrix as lanes of four segments each. It builds
 * a 64-byte seed digest from every parameter and input, and HashLong expands that seed into the
 * first two blocks of each lane. The remaining blocks are filled pass by pass, segment by segment,
 * lane by lane, with GetReferenceBlockIndex choosing each reference block and FillBlockXor mixing
 * it in. The last blocks of all lanes are XORed together and expanded into outputHash, and the
 * working arrays are cleared in a finally block.
 */
#pragma warning disable IDE0007

using System;
using System.Runtime.CompilerServices;


namespace galnovex
{
    internal static partial class Argon2
    {
#pragma warning disable SA1310
        /// <summary>
        /// Inclusive lane-count range that Hash checks before any allocation.
        /// </summary>
        public const int MinimumDegreeOfParallelism = 1;
        public const int MaximumDegreeOfParallelism = 16777215;
        public const int MinimumOutputHashLength = 4;
        public const int MinimumIterations = 1;
        public const int MinimumSaltLength = 8;
        /// <summary>
        /// Each pass splits every lane into four segments. Lanes synchronise after each segment,
        /// which is why Hash computes segmentLength as memory / (4 × lanes).
        /// </summary>
        public const int SyncPoints = 4;
        public const int LastSyncPoint = 3;
        public const int PrefilledBlocksPerLane = 2;
        /// <summary>
        /// A block is 1024 bytes viewed as 128 ulongs. AddressMask keeps j &amp; 127 inside one
        /// address block, so a fresh address block is needed every 128 blocks.
        /// </summary>
        public const int BlockSize = 1024;
        public const int QwordsInBlock = 128;
        public const int AddressMask = 127;
        public const int AddressCounterIncrement = 1;
        public const uint Version = 19u;
        /// <summary>
        /// The 72-byte seed holds the 64-byte digest, then a 4-byte block index at offset 64 and a
        /// 4-byte lane index at offset 68. HashLong hashes the whole 72 bytes to produce each
        /// lane's first two blocks.
        /// </summary>
        public const int PrehashDigestLength = 64;
        public const int PrehashSeedLength = 72;
        /// <summary>
        /// Slot positions in the address-input block. Hash writes these slots with literal indexes
        /// 0 to 6, so the literals and these constants must stay in step.
        /// </summary>
        public const int PassIndex = 0;
        public const int LaneIndex = 1;
        public const int SliceIndex = 2;
        public const int MemoryBlocksIndex = 3;
        public const int IterationsIndex = 4;
        public const int TypeIndex = 5;
        public const int CounterIndex = 6;
        /// <summary>
        /// 4-byte little-endian encodings of 0 and 1, copied into the seed at offset 64 to tell a
        /// lane's first block from its second.
        /// </summary>
        public static readonly twqcv<byte> BlockIndexOne;
        public static readonly twqcv<byte> BlockIndexZero;
        public const string BigEndianNotSupportedMessage = "Argon2 is not supported on big endian platforms.";
        public const string DegreeOfParallelismMessage = "DegreeOfParallelim property must have a value between 1 and 16777215.";
        public const string OutputHashLengthMessage = "Argument 'outputHash' must have a length greater than 4 bytes.";
        public const string OutputHashSizeMessage = "Argument 'outputHashSize' must have a length greater than 4 bytes.";
        public const string SaltLengthMessage = "Argument 'salt' must have a length greater than 7 bytes.";
        public const string IterationsMessage = "Iterations property must have a value greater than 0.";
        #pragma warning restore SA1310

        /// <summary>
        /// Rejects big-endian hosts the first time the type is used. A static constructor failure
        /// reaches callers as a TypeInitializationException, and the type then stays unusable for
        /// the rest of the process.
        /// </summary>
        static Argon2()
        {
            if (!BitConverter.IsLittleEndian)
            {
                throw new global::System.NotSupportedException(BigEndianNotSupportedMessage);
            }

            BlockIndexZero = (twqcv<byte>)new byte[4];
            BlockIndexOne = (twqcv<byte>)new byte[4];
            LittleEndian.WriteUInt32(BlockIndexZero.xkhth, 0u);
            LittleEndian.WriteUInt32(BlockIndexOne.xkhth, 1u);
        }

        /// <param name="password">Bytes containing a password.</param>
        /// <param name="secretValue">Bytes containing optional secret value.</param>
        /// <param name="salt">Bytes containing a salt to add entropy.</param>
        /// <param name="associatedData">Bytes containing optional associated data.</param>
        /// <param name="argon2Configuration">Specify configuration options.</param>
        /// <param name="outputHash">Retrieve hash/tag output of at least 4 bytes in size.</param>
        /// <exception cref="ArgumentNullException">'argon2Configuration' has not been set.</exception>
        /// <exception cref="ArgumentOutOfRangeException">'argon2Configuration.DegreeOfParallelism' does not have a value between 1 and 16777215.</exception>
        /// <exception cref="ArgumentOutOfRangeException">'outputHash' does not have a length of at least 4 bytes.</exception>
        /// <exception cref="ArgumentOutOfRangeException">'argon2Configuration.Iterations' does not have a value greater than 0.</exception>
        /// <exception cref="ArgumentOutOfRangeException">'salt' property foes not have a length greater than 7 bytes.</exception>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void Hash(twqcv<byte> password, twqcv<byte> secretValue, twqcv<byte> salt, twqcv<byte> associatedData,
            ivlhs argon2Configuration, twqcv<byte> outputHash)
        {
            // All argument checks run before any buffer is obtained, so invalid input throws
            // without allocating anything.
            if (argon2Configuration is null)
            {
                throw new global::System.ArgumentNullException(nameof(argon2Configuration));
            }

            if (argon2Configuration.pmsxs < 1 || argon2Configuration.pmsxs > MaximumDegreeOfParallelism)
            {
                throw new global::System.ArgumentOutOfRangeException(nameof(argon2Configuration), DegreeOfParallelismMessage);
            }

            if (outputHash.vczol < 4)
            {
                throw new global::System.ArgumentOutOfRangeException(nameof(outputHash), OutputHashLengthMessage);
            }

            if (argon2Configuration.zenfb < 1)
            {
                throw new global::System.ArgumentOutOfRangeException(nameof(argon2Configuration), IterationsMessage);
            }

            if (salt.vczol < 8)
            {
                throw new global::System.ArgumentOutOfRangeException(nameof(salt), SaltLengthMessage);
            }

            // Memory is rounded down to whole segments. With 2 lanes and 100 requested blocks,
            // segmentCount is 8, segmentLength 12, laneLength 48 and memoryLength 96, so 4 blocks
            // are dropped. A request below 8 blocks per lane is raised to 8 × lanes, so every
            // segment holds at least 2 blocks.
            int segmentCount = argon2Configuration.pmsxs << 2;
            int memoryBlocks = argon2Configuration.iqhxh;
            int minimumMemoryBlocks = argon2Configuration.pmsxs << 3;
            if (memoryBlocks < minimumMemoryBlocks)
            {
                memoryBlocks = minimumMemoryBlocks;
            }

            int segmentLength = memoryBlocks / segmentCount;
            int laneLength = segmentLength << 2;

            int memoryLength = laneLength * argon2Configuration.pmsxs;
            // blocksInSegment always equals segmentLength, since laneLength is segmentLength × 4.
            int blocksInSegment = laneLength >> 2;
            // memory holds one 128-ulong block per slot, laid out lane by lane: block j of lane l
            // sits at l × laneLength + j. blocks views the same slots, and the code later reads
            // memory[...] for blocks assigned through blocks[i].
            twqcv<ulong>[] memory = qbjsu<twqcv<ulong>>.lsrtl.drslp(memoryLength);
            twqcv<twqcv<ulong>> blocks = eyczm.zzpnt<twqcv<ulong>>(memory, 0, memoryLength);


            for (int i = 0; i < blocks.vczol; i++)
            {
                blocks[i] = eyczm.ecgxb<ulong>(qbjsu<ulong>.lsrtl.drslp(QwordsInBlock), 0, QwordsInBlock);


                twqcv<ulong> block = blocks[i];
                // Each new block goes through hhgja.xmfuw before use. The first pass XORs into
                // these blocks via FillBlockXor, so their starting content feeds the result.
                hhgja.xmfuw<ulong>(block.xkhth);
            }

            // Scratch space for each 4-byte length or parameter field fed to the seed digest.
            byte[] uint32Array = qbjsu<byte>.lsrtl.drslp(4);
            twqcv<byte> uint32Buffer = eyczm.ruzyn<byte>(uint32Array, 0, 4);

            byte[] initialHashWithZeros = qbjsu<byte>.lsrtl.drslp(PrehashSeedLength);
            twqcv<byte> initialHash = eyczm.zzpnt<byte>(initialHashWithZeros, 0, PrehashSeedLength);

            // Only the cmjvf and uzttr types can derive reference positions from generated address
            // blocks. The three address buffers therefore exist only for those types and stay
            // empty for all others.
            bool createNonData = argon2Configuration.kuugg == ciokr.cmjvf || (argon2Configuration.kuugg == ciokr.uzttr);

            ulong[] nonceBlockBytes = null;
            ulong[] nonceBlockBytes2 = null;
            ulong[] zeroBytes = null;
            twqcv<ulong> localNonceBlock = twqcv<ulong>.nmkwy;
            twqcv<ulong> localNonceBlock2 = twqcv<ulong>.nmkwy;
            twqcv<ulong> zeroBlock = twqcv<ulong>.nmkwy;
            if (createNonData)
            {
                // localNonceBlock2 is the address input (pass, lane, segment, block count,
                // iterations, type, counter). localNonceBlock receives the generated addresses.
                // zeroBlock is the fixed left operand of every address FillBlock call.
                nonceBlockBytes = qbjsu<ulong>.lsrtl.drslp(QwordsInBlock);
                localNonceBlock = eyczm.zzpnt<ulong>(nonceBlockBytes, 0, QwordsInBlock);
                nonceBlockBytes2 = qbjsu<ulong>.lsrtl.drslp(QwordsInBlock);
                localNonceBlock2 = eyczm.zzpnt<ulong>(nonceBlockBytes2, 0, QwordsInBlock);
                zeroBytes = qbjsu<ulong>.lsrtl.drslp(QwordsInBlock);
                zeroBlock = eyczm.zzpnt<ulong>(zeroBytes, 0, QwordsInBlock);

                hhgja.xmfuw<ulong>(zeroBlock);
            }

            // Seed digest state, with no key and a 64-byte output.
            tlqjl.yrsxj hash = tlqjl.vbqcb(twqcv<byte>.nmkwy, PrehashDigestLength);

            try
            {
                // Ten fields go in a fixed order: lanes, tag length, requested memory, iterations,
                // version, type, then each variable input as a 4-byte length followed by its
                // bytes. Reordering or re-encoding any field changes every tag. The memory field
                // is the configured iqhxh, not the rounded memoryBlocks.
                LittleEndian.WriteUInt32(uint32Buffer, (uint)argon2Configuration.pmsxs);
                tlqjl.eraib(ref hash, uint32Buffer);
                LittleEndian.WriteUInt32(uint32Buffer, (uint)outputHash.vczol);
                tlqjl.eraib(ref hash, uint32Buffer);
                LittleEndian.WriteUInt32(uint32Buffer, (uint)argon2Configuration.iqhxh);
                tlqjl.eraib(ref hash, uint32Buffer);
                LittleEndian.WriteUInt32(uint32Buffer, (uint)argon2Configuration.zenfb);
                tlqjl.eraib(ref hash, uint32Buffer);
                LittleEndian.WriteUInt32(uint32Buffer, Version);
                tlqjl.eraib(ref hash, uint32Buffer);
                LittleEndian.WriteUInt32(uint32Buffer, (uint)argon2Configuration.kuugg);
                tlqjl.eraib(ref hash, uint32Buffer);

                // Length prefixes keep the boundaries between inputs unambiguous. An empty input
                // still adds its 4-byte length.
                LittleEndian.WriteUInt32(uint32Buffer, (uint)password.vczol);
                tlqjl.eraib(ref hash, uint32Buffer);
                tlqjl.eraib(ref hash, password);
                LittleEndian.WriteUInt32(uint32Buffer, (uint)salt.vczol);
                tlqjl.eraib(ref hash, uint32Buffer);
                tlqjl.eraib(ref hash, salt);
                LittleEndian.WriteUInt32(uint32Buffer, (uint)secretValue.vczol);
                tlqjl.eraib(ref hash, uint32Buffer);
                tlqjl.eraib(ref hash, secretValue);
                LittleEndian.WriteUInt32(uint32Buffer, (uint)associatedData.vczol);
                tlqjl.eraib(ref hash, uint32Buffer);
                tlqjl.eraib(ref hash, associatedData);


                // Writes the digest into bytes 0–63. The remaining 8 bytes are set per block
                // below.
                tlqjl.hvnnd(ref hash, initialHash.Slice(0, PrehashDigestLength));

                // Block index 0 is placed at offset 64 once and shared by every lane's first
                // block. Only the lane index at offset 68 changes inside the loop.
                twqcv<byte> value = BlockIndexZero;
                value = value.xkhth;
                value.ozscp(initialHash.xbhle(PrehashDigestLength));

                twqcv<byte> laneIndexBuffer = initialHash.xbhle(68);
                for (int laneNumber = 0; laneNumber < argon2Configuration.pmsxs; laneNumber++)
                {
                    LittleEndian.WriteUInt32(laneIndexBuffer, (uint)laneNumber);

                    // Index of the lane's block 0. With laneLength 48, lane 1 starts at 48.
                    twqcv<ulong> lane = blocks[laneNumber * laneLength];

                    // When ehxmc is set, the 1024 bytes HashLong wrote into qpspq are copied into
                    // the block's ulong array before izxbs is called.
                    dcoyi blockBytes = wjvhg.cmjje(lane, true);
                    try
                    {
                        HashLong(initialHash, eyczm.zzpnt<byte>(blockBytes.qpspq, 0, BlockSize));
                    }
                    finally
                    {
                        if (blockBytes.ehxmc)
                        {
                            Buffer.BlockCopy(blockBytes.qpspq, 0, lane.yqnzg, 0, BlockSize);
                        }

                        blockBytes.izxbs();
                    }
                }

                // Second seed round: block index 1 combined with the same lane indexes fills each
                // lane's block 1.
                value = BlockIndexOne;
                value = value.xkhth;
                value.ozscp(initialHash.xbhle(PrehashDigestLength));

                for (int laneNumber = 0; laneNumber < argon2Configuration.pmsxs; laneNumber++)
                {
                    LittleEndian.WriteUInt32(laneIndexBuffer, (uint)laneNumber);

                    twqcv<ulong> lane = blocks[laneNumber * laneLength + 1];

                    dcoyi blockBytes = wjvhg.cmjje(lane, true);
                    try
                    {
                        HashLong(initialHash, eyczm.zzpnt<byte>(blockBytes.qpspq, 0, BlockSize));
                    }
                    finally
                    {
                        if (blockBytes.ehxmc)
                        {
                            Buffer.BlockCopy(blockBytes.qpspq, 0, lane.yqnzg, 0, BlockSize);
                        }

                        blockBytes.izxbs();
                    }
                }

                // The loops run pass, then segment, then lane, so every lane finishes segment s
                // before any lane starts s + 1. References into other lanes come only from
                // segments other than the current one, which must already be complete.
                for (int pass = 0; pass < argon2Configuration.zenfb; pass++)
                {
                    for (int currentSegment = 0; currentSegment < SyncPoints; currentSegment++)
                    {
                        for (int laneNumber = 0; laneNumber < argon2Configuration.pmsxs; laneNumber++)
                        {
                            // cmjvf uses generated addresses on every segment; uzttr uses them
                            // only in the first two segments of pass 0. Every other case takes the
                            // first ulong of the previous block.
                            bool generateAddresses = argon2Configuration.kuugg == ciokr.cmjvf
                                                        || argon2Configuration.kuugg == ciokr.uzttr && pass == 0 && currentSegment < 2;

                            // Prepare address generation input if needed
                            if (generateAddresses)
                            {
                                // Both address buffers are reset, and the input slots are
                                // rewritten for this pass, lane and segment. Slot 6 is the
                                // counter, incremented before each new address block is made.
                                hhgja.xmfuw<ulong>(localNonceBlock);
                                hhgja.xmfuw<ulong>(localNonceBlock2);
                                localNonceBlock2[0] = (ulong)pass;
                                localNonceBlock2[1] = (ulong)laneNumber;
                                localNonceBlock2[2] = (ulong)currentSegment;
                                // Slot 3 takes memoryLength, the rounded block count, whereas the
                                // seed took the configured value.
                                localNonceBlock2[3] = (ulong)memoryLength;
                                localNonceBlock2[4] = (ulong)argon2Configuration.zenfb;
                                localNonceBlock2[5] = (ulong)argon2Configuration.kuugg;
                            }

                            int startingIndex = 0;

                            // In pass 0, blocks 0 and 1 of each lane came from the seed, so
                            // filling starts at 2. Because j & 127 is then not 0 at the first
                            // step, the first address block has to be made here, ahead of the
                            // loop.
                            if (pass == 0 && currentSegment == 0)
                            {
                                startingIndex = 2;

                                if (createNonData)
                                {
                                    /* Don't forget to increment counter every time a new block is generated */
                                    localNonceBlock2[6]++;

                                    // Address generation is two compressions against zeroBlock:
                                    // the input into localNonceBlock, then localNonceBlock onto
                                    // itself. The second call passes the same block as right and
                                    // output, which FillBlock allows because each ulong is read
                                    // before it is written.
                                    FillBlock(
                                        zeroBlock,
                                        localNonceBlock2,
                                        localNonceBlock
                                    );

                                    FillBlock(
                                        zeroBlock,
                                        localNonceBlock,
                                        localNonceBlock
                                    );
                                }
                            }

                            /* 3. Actual Hashing */

                            int referenceBlockIndex =
                                laneNumber * laneLength + currentSegment * segmentLength + startingIndex;

                            // referenceBlockIndex is the block being written, while newOffset
                            // below is the block referenced. For lane 1, segment 2, segmentLength
                            // 12, laneLength 48 and start 0, it is 48 + 24 = 72, with 71 as the
                            // previous block.
                            int prevBlockIndex = referenceBlockIndex - 1;

                            for (int j = startingIndex; j < blocksInSegment; j++)
                            {
                                // Reached only when pass > 0, since pass 0 segment 0 starts at j =
                                // 2. Block 0 of a lane then chains from that lane's last block:
                                // lane 0 with laneLength 48 gives −1 + 48 = 47.
                                if (j == 0 && currentSegment == 0)
                                {
                                    prevBlockIndex += laneLength; // last block in lane
                                }

                                ulong pseudoRandomNumber;

                                if (generateAddresses)
                                {
                                    // One address block serves 128 consecutive blocks. At j = 0,
                                    // 128, 256 and so on, the counter advances and a new address
                                    // block is generated.
                                    var addressIndex = j & AddressMask;
                                    if (addressIndex == 0)
                                    {
                                        // Increment counter
                                        localNonceBlock2[6]++;
                                        FillBlock(
                                            zeroBlock,
                                            localNonceBlock2,
                                            localNonceBlock
                                        );

                                        FillBlock(
                                            zeroBlock,
                                            localNonceBlock,
                                            localNonceBlock
                                        );
                                    }

                                    pseudoRandomNumber = localNonceBlock[addressIndex];
                                }
                                else
                                {
                                    // Data-dependent case: the first ulong of the just-written
                                    // previous block drives the choice, so blocks must be filled
                                    // strictly in order.
                                    twqcv<ulong> previousBlock = blocks[prevBlockIndex];
                                    previousBlock = previousBlock.xkhth;
                                    pseudoRandomNumber = previousBlock[0];
                                }

                                int newOffset = GetReferenceBlockIndex(
                                    pseudoRandomNumber,
                                    pass,
                                    laneNumber,
                                    currentSegment,
                                    j,
                                    blocksInSegment,
                                    laneLength,
                                    argon2Configuration.pmsxs
                                );

                                // Mixes the referenced block (left) with the previous block
                                // (right) and XORs the result into the current block.
                                FillBlockXor(memory[newOffset].xkhth, memory[prevBlockIndex].xkhth, memory[referenceBlockIndex].xkhth);


                                // The block just written becomes the previous block for the next
                                // step.
                                prevBlockIndex = referenceBlockIndex;
                                referenceBlockIndex++;
                            }
                        }
                    }
                }

                // Lane 0's last block is the accumulator and is changed in place, then each other
                // lane's last block is XORed into it. With one lane the loop is skipped and the
                // block goes straight to HashLong.
                ulong[] finalBlock = memory[laneLength - 1].yqnzg;

                for (int i = 1; i < argon2Configuration.pmsxs; i++)
                {
                    ulong[] laneLastBlock = memory[i * laneLength + (laneLength - 1)].yqnzg;
                    // Unrolled by 16, so QwordsInBlock must stay a multiple of 16; 128 gives 8
                    // iterations.
                    for (int j = 0; j < QwordsInBlock;)
                    {
                        finalBlock[j] ^= laneLastBlock[j++];
                        finalBlock[j] ^= laneLastBlock[j++];
                        finalBlock[j] ^= laneLastBlock[j++];
                        finalBlock[j] ^= laneLastBlock[j++];
                        finalBlock[j] ^= laneLastBlock[j++];
                        finalBlock[j] ^= laneLastBlock[j++];
                        finalBlock[j] ^= laneLastBlock[j++];
                        finalBlock[j] ^= laneLastBlock[j++];
                        finalBlock[j] ^= laneLastBlock[j++];
                        finalBlock[j] ^= laneLastBlock[j++];
                        finalBlock[j] ^= laneLastBlock[j++];
                        finalBlock[j] ^= laneLastBlock[j++];
                        finalBlock[j] ^= laneLastBlock[j++];
                        finalBlock[j] ^= laneLastBlock[j++];
                        finalBlock[j] ^= laneLastBlock[j++];
                        finalBlock[j] ^= laneLastBlock[j++];
                    }
                }

                // The combined block is viewed as 1024 bytes and expanded by HashLong into
                // outputHash, whose length sets the tag size.
                dcoyi finalBlockBytes = wjvhg.cmjje(eyczm.ruzyn<ulong>(finalBlock, 0, QwordsInBlock), true);
                try
                {
                    HashLong(eyczm.ruzyn<byte>(finalBlockBytes.qpspq, 0, BlockSize), outputHash);
                }
                finally
                {
                    finalBlockBytes.izxbs();
                }
            }
            finally
            {
                // Runs on success and on any exception inside the try. The digest state is
                // released, and each array obtained above is cleared before ktqav receives it.
                hash.ruevn();
                Array.Clear(initialHashWithZeros, 0, initialHashWithZeros.Length);
                qbjsu<byte>.lsrtl.ktqav(initialHashWithZeros, false);

                // Each block's own 128-ulong array is cleared and handed back before the memory
                // array that points to those blocks.
                using (twqcv<twqcv<ulong>>.czoeb enumerator = blocks.innkr())
                {
                    while (enumerator.MoveNext())
                    {
                        twqcv<ulong> block = enumerator.Current;

                        Array.Clear(block.yqnzg, 0, block.yqnzg.Length);
                        qbjsu<ulong>.lsrtl.ktqav(block.yqnzg, false);
                    }
                }

                Array.Clear(memory, 0, memory.Length);
                qbjsu<twqcv<ulong>>.lsrtl.ktqav(memory, false);

                Array.Clear(uint32Array, 0, uint32Array.Length);
                qbjsu<byte>.lsrtl.ktqav(uint32Array, false);


                // The address buffers are null unless createNonData is set, so they are skipped
                // otherwise.
                if (createNonData)
                {
                    Array.Clear(nonceBlockBytes, 0, nonceBlockBytes.Length);
                    qbjsu<ulong>.lsrtl.ktqav(nonceBlockBytes, false);
                    Array.Clear(nonceBlockBytes2, 0, nonceBlockBytes2.Length);
                    qbjsu<ulong>.lsrtl.ktqav(nonceBlockBytes2, false);
                    Array.Clear(zeroBytes, 0, zeroBytes.Length);
                    qbjsu<ulong>.lsrtl.ktqav(zeroBytes, false);
                }
            }
        }


        #pragma warning restore IDE0007
    }
}
