/*
 * Runs one block step of a four-round digest: it loads 32-bit words from dataBytes at startIndex
 * and folds the result into the running state Hash0 to Hash3 held by Md5Base. Working copies h0 to
 * h3 go through sixteen steps per round. Each step updates one copy, in the repeating order h0,
 * h3, h2, h1, from a message word, a shift and a constant. The four round functions differ only in
 * how they mix the other three values.
 */
using System.Runtime.CompilerServices;

namespace Rebex.Security.Cryptography.Internal {
	internal class Md5Managed : Md5Base
	{
		protected override void ProcessBlock(byte[] dataBytes, int startIndex)
		{
			uint h0 = Hash0, h1 = Hash1, h2 = Hash2, h3 = Hash3;

			int i = 0;
			// Reads words.Length words, four bytes apart, into the shared words array; the steps
			// below use words 0 to 15.
			while (i < words.Length)
			{
				words[i] = LoadUInt32(dataBytes, startIndex); // load
				i++;
				startIndex = startIndex + 4;
			}

			uint[] m = words;

			// Round 1 takes message words 0 to 15 in order. Round 2 uses (1 + 5k) mod 16 for step
			// k, giving 1, 6, 11, 0, and so on. Round 3 uses (5 + 3k) mod 16, giving 5, 8, 11, 14,
			// 1, and so on. Round 4 uses 7k mod 16, giving 0, 7, 14, 5, and so on. Shifts cycle
			// through 7, 12, 17, 22, then 5, 9, 14, 20, then 4, 11, 16, 23, then 6, 10, 15, 21.
			h0 = FF(h0, h1, h2, h3, m[0], 7, 0xd76aa478u);
			h3 = FF(h3, h0, h1, h2, m[1], 12, 0xe8c7b756u);
			h2 = FF(h2, h3, h0, h1, m[2], 17, 0x242070dbu);
			h1 = FF(h1, h2, h3, h0, m[3], 22, 0xc1bdceeeu);
			h0 = FF(h0, h1, h2, h3, m[4], 7, 0xf57c0fafu);
			h3 = FF(h3, h0, h1, h2, m[5], 12, 0x4787c62au);
			h2 = FF(h2, h3, h0, h1, m[6], 17, 0xa8304613u);
			h1 = FF(h1, h2, h3, h0, m[7], 22, 0xfd469501u);
			h0 = FF(h0, h1, h2, h3, m[8], 7, 0x698098d8u);
			h3 = FF(h3, h0, h1, h2, m[9], 12, 0x8b44f7afu);
			h2 = FF(h2, h3, h0, h1, m[10], 17, 0xffff5bb1u);
			h1 = FF(h1, h2, h3, h0, m[11], 22, 0x895cd7beu);
			h0 = FF(h0, h1, h2, h3, m[12], 7, 0x6b901122u);
			h3 = FF(h3, h0, h1, h2, m[13], 12, 0xfd987193u);
			h2 = FF(h2, h3, h0, h1, m[14], 17, 0xa679438eu);
			h1 = FF(h1, h2, h3, h0, m[15], 22, 0x49b40821u);

			/* Round 2 */
			h0 = GG(h0, h1, h2, h3, m[1], 5, 0xf61e2562u);
			h3 = GG(h3, h0, h1, h2, m[6], 9, 0xc040b340u);
			h2 = GG(h2, h3, h0, h1, m[11], 14, 0x265e5a51u);
			h1 = GG(h1, h2, h3, h0, m[0], 20, 0xe9b6c7aau);
			h0 = GG(h0, h1, h2, h3, m[5], 5, 0xd62f105du);
			h3 = GG(h3, h0, h1, h2, m[10], 9, 0x2441453u);
			h2 = GG(h2, h3, h0, h1, m[15], 14, 0xd8a1e681u);
			h1 = GG(h1, h2, h3, h0, m[4], 20, 0xe7d3fbc8u);
			h0 = GG(h0, h1, h2, h3, m[9], 5, 0x21e1cde6u);
			h3 = GG(h3, h0, h1, h2, m[14], 9, 0xc33707d6u);
			h2 = GG(h2, h3, h0, h1, m[3], 14, 0xf4d50d87u);
			h1 = GG(h1, h2, h3, h0, m[8], 20, 0x455a14edu);
			h0 = GG(h0, h1, h2, h3, m[13], 5, 0xa9e3e905u);
			h3 = GG(h3, h0, h1, h2, m[2], 9, 0xfcefa3f8u);
			h2 = GG(h2, h3, h0, h1, m[7], 14, 0x676f02d9u);
			h1 = GG(h1, h2, h3, h0, m[12], 20, 0x8d2a4c8au);

			/* Round 3 */
			h0 = HH(h0, h1, h2, h3, m[5], 4, 0xfffa3942u);
			h3 = HH(h3, h0, h1, h2, m[8], 11, 0x8771f681u);
			h2 = HH(h2, h3, h0, h1, m[11], 16, 0x6d9d6122u);
			h1 = HH(h1, h2, h3, h0, m[14], 23, 0xfde5380cu);
			h0 = HH(h0, h1, h2, h3, m[1], 4, 0xa4beea44u);
			h3 = HH(h3, h0, h1, h2, m[4], 11, 0x4bdecfa9u);
			h2 = HH(h2, h3, h0, h1, m[7], 16, 0xf6bb4b60u);
			h1 = HH(h1, h2, h3, h0, m[10], 23, 0xbebfbc70u);
			h0 = HH(h0, h1, h2, h3, m[13], 4, 0x289b7ec6u);
			h3 = HH(h3, h0, h1, h2, m[0], 11, 0xeaa127fau);
			h2 = HH(h2, h3, h0, h1, m[3], 16, 0xd4ef3085u);
			h1 = HH(h1, h2, h3, h0, m[6], 23, 0x4881d05u);
			h0 = HH(h0, h1, h2, h3, m[9], 4, 0xd9d4d039u);
			h3 = HH(h3, h0, h1, h2, m[12], 11, 0xe6db99e5u);
			h2 = HH(h2, h3, h0, h1, m[15], 16, 0x1fa27cf8u);
			h1 = HH(h1, h2, h3, h0, m[2], 23, 0xc4ac5665u);

			/* Round 4 */
			h0 = II(h0, h1, h2, h3, m[0], 6, 0xf4292244u);
			h3 = II(h3, h0, h1, h2, m[7], 10, 0x432aff97u);
			h2 = II(h2, h3, h0, h1, m[14], 15, 0xab9423a7u);
			h1 = II(h1, h2, h3, h0, m[5], 21, 0xfc93a039u);
			h0 = II(h0, h1, h2, h3, m[12], 6, 0x655b59c3u);
			h3 = II(h3, h0, h1, h2, m[3], 10, 0x8f0ccc92u);
			h2 = II(h2, h3, h0, h1, m[10], 15, 0xffeff47du);
			h1 = II(h1, h2, h3, h0, m[1], 21, 0x85845dd1u);
			h0 = II(h0, h1, h2, h3, m[8], 6, 0x6fa87e4fu);
			h3 = II(h3, h0, h1, h2, m[15], 10, 0xfe2ce6e0u);
			h2 = II(h2, h3, h0, h1, m[6], 15, 0xa3014314u);
			h1 = II(h1, h2, h3, h0, m[13], 21, 0x4e0811a1u);
			h0 = II(h0, h1, h2, h3, m[4], 6, 0xf7537e82u);
			h3 = II(h3, h0, h1, h2, m[11], 10, 0xbd3af235u);
			h2 = II(h2, h3, h0, h1, m[2], 15, 0x2ad7d2bbu);
			h1 = II(h1, h2, h3, h0, m[9], 21, 0xeb86d391u);

			// The results are added to the running state rather than stored in it, and uint
			// addition wraps modulo 2^32 in the default unchecked context.
			Hash0 += h0;
			Hash1 += h1;
			Hash2 += h2;
			Hash3 += h3;
		}

		/* Auxiliary functions */
		private static uint FF(uint a, uint b, uint c, uint d, uint msgWord, int shift, uint constVal)
		{
			// Where a bit of b is 1 the bit of c is taken, otherwise the bit of d; for example b =
			// 0xF0, c = 0xAA, d = 0x55 gives 0xA5.
			return b + RotateLeft(a + ((b & c) | (~b & d)) + msgWord + constVal, shift);
		}

		private static uint GG(uint a, uint b, uint c, uint d, uint msgWord, int shift, uint constVal)
		{
			// Selects by d instead: bits of b where d is 1, and bits of c where d is 0.
			return b + RotateLeft(a + ((b & d) | (c & ~d)) + msgWord + constVal, shift);
		}

		private static uint HH(uint a, uint b, uint c, uint d, uint msgWord, int shift, uint constVal)
		{
			// Each result bit is the parity of the three input bits; for example 1, 1, 0 gives 0.
			return b + RotateLeft(a + (b ^ c ^ d) + msgWord + constVal, shift);
		}

		private static uint II(uint a, uint b, uint c, uint d, uint msgWord, int shift, uint constVal)
		{
			// Each bit is c XOR (b OR NOT d); for example, where d has a 0 bit, the result bit is
			// the inverse of c's bit.
			return b + RotateLeft(a + (c ^ (b | ~d)) + msgWord + constVal, shift);
		}
	}
}
