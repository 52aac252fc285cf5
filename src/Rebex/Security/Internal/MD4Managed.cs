/*
 * MD4 compression. Each 64-byte block is read as sixteen little-endian words and mixed into copies
 * of the four state words by three rounds of sixteen steps; the results are then added back into
 * the state. Func1, Func2 and Func3 each perform one step, and between rounds only the word order,
 * the shift amounts and the added constant change. Buffering, padding and output come from
 * MessageDigestBase.
 */
namespace Rebex.Security.Internal
{
    // MD4 message digest (RFC 1320)

    internal class MD4Managed : MessageDigestBase
    {
        protected override void ProcessBlock(byte[] buffer, int offset)
        {
            // Working copies keep the incoming state intact so it can be added to the round
            // results at the end.
            uint a = stateA;
            uint b = stateB;
            uint c = stateC;
            uint d = stateD;

            #region read

            for (int i = 0; i < words.Length; i++)
            {
                words[i] = ReadUInt32LE(buffer, offset);
                offset += 4;
            }

            #endregion

            #region convert

            // x aliases the shared words array, which the next block overwrites.
            uint[] x = words;

            // Round 1 takes the words in order 0 to 15, cycling through shifts 3, 7, 11 and 19.
            a = Func1(a, b, c, d, x[0], 3);
            d = Func1(d, a, b, c, x[1], 7);
            c = Func1(c, d, a, b, x[2], 11);
            b = Func1(b, c, d, a, x[3], 19);
            a = Func1(a, b, c, d, x[4], 3);
            d = Func1(d, a, b, c, x[5], 7);
            c = Func1(c, d, a, b, x[6], 11);
            b = Func1(b, c, d, a, x[7], 19);
            a = Func1(a, b, c, d, x[8], 3);
            d = Func1(d, a, b, c, x[9], 7);
            c = Func1(c, d, a, b, x[10], 11);
            b = Func1(b, c, d, a, x[11], 19);
            a = Func1(a, b, c, d, x[12], 3);
            d = Func1(d, a, b, c, x[13], 7);
            c = Func1(c, d, a, b, x[14], 11);
            b = Func1(b, c, d, a, x[15], 19);

            // Round 2 takes the words down the columns (0, 4, 8, 12, then 1, 5, 9, 13 and so on)
            // with shifts 3, 5, 9 and 13.
            a = Func2(a, b, c, d, x[0], 3);
            d = Func2(d, a, b, c, x[4], 5);
            c = Func2(c, d, a, b, x[8], 9);
            b = Func2(b, c, d, a, x[12], 13);
            a = Func2(a, b, c, d, x[1], 3);
            d = Func2(d, a, b, c, x[5], 5);
            c = Func2(c, d, a, b, x[9], 9);
            b = Func2(b, c, d, a, x[13], 13);
            a = Func2(a, b, c, d, x[2], 3);
            d = Func2(d, a, b, c, x[6], 5);
            c = Func2(c, d, a, b, x[10], 9);
            b = Func2(b, c, d, a, x[14], 13);
            a = Func2(a, b, c, d, x[3], 3);
            d = Func2(d, a, b, c, x[7], 5);
            c = Func2(c, d, a, b, x[11], 9);
            b = Func2(b, c, d, a, x[15], 13);

            // Round 3 visits the words in the order 0, 8, 4, 12, 2, 10, 6, 14, 1, 9, 5, 13, 3, 11,
            // 7, 15 with shifts 3, 9, 11 and 15.
            a = Func3(a, b, c, d, x[0], 3);
            d = Func3(d, a, b, c, x[8], 9);
            c = Func3(c, d, a, b, x[4], 11);
            b = Func3(b, c, d, a, x[12], 15);
            a = Func3(a, b, c, d, x[2], 3);
            d = Func3(d, a, b, c, x[10], 9);
            c = Func3(c, d, a, b, x[6], 11);
            b = Func3(b, c, d, a, x[14], 15);
            a = Func3(a, b, c, d, x[1], 3);
            d = Func3(d, a, b, c, x[9], 9);
            c = Func3(c, d, a, b, x[5], 11);
            b = Func3(b, c, d, a, x[13], 15);
            a = Func3(a, b, c, d, x[3], 3);
            d = Func3(d, a, b, c, x[11], 9);
            c = Func3(c, d, a, b, x[7], 11);
            b = Func3(b, c, d, a, x[15], 15);

            // Feed-forward step: the block's result is added to the incoming state as uint sums,
            // which wrap modulo 2 to the 32 in the default unchecked context.
            stateA += a;
            stateB += b;
            stateC += c;
            stateD += d;

            #endregion
        }

        /* Round 1 operation:

                a = (a + F(b,c,d) + Mj) <<< s,  F(x,y,z) = (x & y) | (~x & z)
        */
        private static uint Func1(uint a, uint b, uint c, uint d, uint m, int s)
        {
            unchecked
            {
                // F takes each bit from c where b has a 1 and from d where b has a 0.
                return RotateLeft((a + ((b & c) | (~b & d)) + m), s);
            }
        }

        /* Round 2 operation:

                a = (a + G(b,c,d) + Mj + 0x5A827999) <<< s,  G(x,y,z) = (x & y) | (x & z) | (y & z)
        */
        private static uint Func2(uint a, uint b, uint c, uint d, uint m, int s)
        {
            unchecked
            {
                // G is the bitwise majority: a bit is set when at least two of b, c and d have it
                // set.
                return RotateLeft((a + ((b & c) | (b & d) | (c & d)) + m + 0x5A827999), s);
            }
        }

        /* Round 3 operation:

                a = (a + H(b,c,d) + Mj + 0x6ED9EBA1) <<< s,  H(x,y,z) = x ^ y ^ z
        */
        private static uint Func3(uint a, uint b, uint c, uint d, uint m, int s)
        {
            unchecked
            {
                // H is the bitwise parity of b, c and d.
                return RotateLeft((a + (b ^ c ^ d) + m + 0x6ED9EBA1), s);
            }
        }
    }
}
