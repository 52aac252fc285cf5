/*
 * Shared engine for 128-bit digests that work on 64-byte blocks with four 32-bit state words, such
 * as the MD4 below. Process gathers input in the block buffer and hands each full 64 bytes to the
 * subclass's ProcessBlock, which updates the state words. GetHash then pads, appends the bit
 * length and writes out the state in little-endian order. GetHash leaves the buffer and state
 * finalized, so Reset, which Dispose also calls, must run before new data is hashed.
 */
using System;

namespace Rebex.Security.Internal
{
    internal abstract class MessageDigestBase : Rebex.Security.Cryptography.IHashTransform, IDisposable
    {

        protected uint stateA;
        protected uint stateB;
        protected uint stateC;
        protected uint stateD;

        protected uint[] words;
        protected byte[] block;
        protected int blockLength;
        /// <summary>
        /// Total input length in bits, which GetHash writes into the final block.
        /// </summary>
        protected long bitCount;

        // processing method

        protected abstract void ProcessBlock(byte[] buffer, int offset);

        // constructor

        public MessageDigestBase()
        {
            words = new uint[16];
            block = new byte[64];

            Reset();
        }

        public void Reset()
        {
            stateA = 0x67452301;
            stateB = 0xefcdab89;
            stateC = 0x98badcfe;
            stateD = 0x10325476;

            blockLength = 0;
            bitCount = 0;
        }

        public void Process(byte[] buffer, int offset, int count)
        {
            if (count == 0)
                return;

            // count bits, not bytes
            bitCount += ((long)count) << 3;

            // we have some bytes remaining in the internal buffer
            if (blockLength > 0)
            {
                // Bytes still free in the 64-byte buffer. For example, with 60 bytes buffered and
                // 10 arriving, remains is 4, so 4 bytes complete the block and the other 6 carry
                // on below.
                int remains = block.Length - blockLength;

                if (count < remains)
                {
                    // append all data to internal buffer, wait for next time
                    Array.Copy(buffer, offset, block, blockLength, count);
                    blockLength += count;
                    return;
                }
                else
                {
                    // append needed data to internal buffer and process it
                    Array.Copy(buffer, offset, block, blockLength, remains);
                    offset += remains;
                    count -= remains;
                    ProcessBlock(block, 0);
                    blockLength = 0;
                }
            }

            // directly process chunks of data
            while (count >= block.Length)
            {
                // Full blocks are hashed straight from the caller's buffer without being copied.
                ProcessBlock(buffer, offset);
                offset += block.Length;
                count -= block.Length;
            }

            // save rest of the data
            if (count > 0)
            {
                Array.Copy(buffer, offset, block, 0, count);
                // blockLength is always 0 here, since it was either 0 on entry or cleared after
                // the flush above, so += acts as a plain assignment.
                blockLength += count;
            }
        }

        public byte[] GetHash()
        {
            // padding (always at least 1 byte, max 64 bytes)

            block[blockLength++] = 0x80;
            // The 8-byte length needs offsets 56 to 63. For example, 57 buffered bytes plus the
            // 0x80 make 58, so the rest of the block is zeroed and hashed, and a fresh block of
            // zeros then carries the length.
            if (blockLength > 56)
            {
                Array.Clear(block, blockLength, block.Length - blockLength);
                ProcessBlock(block, 0);
                Array.Clear(block, 0, 56);
            }
            else if (blockLength < 56)
            {
                // At exactly 56 nothing needs clearing; for example, 55 buffered bytes plus the
                // 0x80 reach the length field exactly.
                Array.Clear(block, blockLength, 56 - blockLength);
            }

            // The 64-bit bit count is stored little-endian, with the low word at 56 and the high
            // word at 60.
            WriteUInt32LE(block, 56, (uint)bitCount);
            WriteUInt32LE(block, 60, (uint)(bitCount >> 32));

            ProcessBlock(block, 0);

            // hash

            byte[] hash = new byte[16];
            WriteUInt32LE(hash, 0, stateA);
            WriteUInt32LE(hash, 4, stateB);
            WriteUInt32LE(hash, 8, stateC);
            WriteUInt32LE(hash, 12, stateD);

            return hash;
        }


        // support methods

        protected static void WriteUInt32LE(byte[] buffer, int offset, uint value)
        {
            unchecked
            {
                buffer[offset] = (byte)value;
                buffer[offset + 1] = (byte)(value >> 8);
                buffer[offset + 2] = (byte)(value >> 16);
                buffer[offset + 3] = (byte)(value >> 24);
            }
        }

        protected static uint ReadUInt32LE(byte[] buffer, int offset)
        {
            if (BitConverter.IsLittleEndian)
            {
                return BitConverter.ToUInt32(buffer, offset);
            }

            // On big-endian machines the bytes are put together by hand, so the word is still read
            // as little-endian.
            return (uint)(buffer[offset] | (buffer[offset + 1] << 8) | (buffer[offset + 2] << 16) | (buffer[offset + 3] << 24));
        }

        public static uint RotateLeft(uint n, int count)
        {
            return (n << count) | (n >> (32 - count));
        }

        #region Rebex.Security.Cryptography.IHashTransform Members

        public int HashSize
        {
            get { return 128; }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Reset();
        }

        #endregion
    }
}
