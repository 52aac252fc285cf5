/*
 * Computes the 256-bit and 224-bit members of the SHA-2 family on 32-bit words. The constructor
 * picks the variant and calls Reset, qbtsc folds one 64-byte block into the eight-word state
 * h0–h7, and juzyk writes the digest from that state. Only h0–h7 carry over between qbtsc calls,
 * so blocks have to be processed in message order, and Reset must run before each new message.
 */
using System;
namespace galnovex
{
	internal class iumha : vxfqx
	{
		private uint h0;
		private uint h1;
		private uint h2;
		private uint h3;
		private uint h4;
		private uint h5;
		private uint h6;
		private uint h7;
		/// <summary>
		/// The 64-word message schedule, rewritten in full by every qbtsc call, so its contents
		/// never carry over between blocks.
		/// </summary>
		private uint[] schedule;
		private bool isSha256;
		private int hashSize;
		public override int HashSize
		{
			get
			{
				return this.hashSize;
			}
		}
		/// <summary>
		/// 64 is the number of bytes qbtsc consumes per call: sixteen 4-byte words.
		/// </summary>
		protected override int hmiuz
		{
			get
			{
				return 64;
			}
		}
		protected override int yshjf
		{
			get
			{
				return 8;
			}
		}
		protected override byte[] juzyk()
		{
			// HashSize / 8 gives 32 bytes for the 256-bit variant and 28 for the 224-bit one. The
			// shorter digest is the first seven state words at 4-byte offsets, so h7 is written
			// only when isSha256 is set.
			byte[] array = new byte[this.HashSize / 8];
			this.qisyk(array, 0, this.h0);
			this.qisyk(array, 4, this.h1);
			this.qisyk(array, 8, this.h2);
			this.qisyk(array, 12, this.h3);
			this.qisyk(array, 16, this.h4);
			this.qisyk(array, 20, this.h5);
			this.qisyk(array, 24, this.h6);
			if (this.isSha256)
			{
				this.qisyk(array, 28, this.h7);
			}
			return array;
		}
		public iumha(bool is256)
		{
			this.isSha256 = is256;
			this.hashSize = (is256 ? 256 : 224);
			this.schedule = new uint[64];
			// Reset reads isSha256 to choose the starting words and clears schedule, so both must
			// be assigned before this call.
			this.Reset();
		}
		private uint ReadUInt32BigEndian(byte[] buffer, ref int offset)
		{
			// Consumes four bytes, most significant first, and advances offset through the ref:
			// bytes 01 02 03 04 yield 0x01020304. The cast to uint reinterprets the sign bit that
			// a leading byte of 0x80 or more sets in the int result.
			return (uint)(buffer[offset++] << 24 | buffer[offset++] << 16 | buffer[offset++] << 8 | buffer[offset++]);
		}
		public override void Reset()
		{
			base.Reset();
			Array.Clear(this.schedule, 0, this.schedule.Length);
			// The 224-bit variant loads its own eight starting words and runs all eight through
			// every round, even though only seven are output.
			if (this.isSha256)
			{
				this.h0 = 1779033703u;
				this.h1 = 3144134277u;
				this.h2 = 1013904242u;
				this.h3 = 2773480762u;
				this.h4 = 1359893119u;
				this.h5 = 2600822924u;
				this.h6 = 528734635u;
				this.h7 = 1541459225u;
				return;
			}
			this.h0 = 3238371032u;
			this.h1 = 914150663u;
			this.h2 = 812702999u;
			this.h3 = 4144912697u;
			this.h4 = 4290775857u;
			this.h5 = 1750603025u;
			this.h6 = 1694076839u;
			this.h7 = 3204075428u;
		}
		protected override void qbtsc(byte[] block, int offset)
		{
			// Words 0–15 are the block itself, read big-endian, so one call reads exactly 64 bytes
			// starting at offset.
			for (int i = 0; i < 16; i++)
			{
				this.schedule[i] = this.ReadUInt32BigEndian(block, ref offset);
			}
			// Words 16–63 add w[i-7] and w[i-16] to rotate-and-shift mixes of w[i-2] and w[i-15].
			// Each rotation is a pair of opposing shifts that sum to 32, so w2 >> 17 | w2 << 15
			// rotates right by 17, and the sums wrap modulo 2^32.
			for (int i = 16; i < 64; i++)
			{
				uint w2 = this.schedule[i - 2];
				uint w15 = this.schedule[i - 15];
				this.schedule[i] = ((w2 >> 17 | w2 << 15) ^ (w2 >> 19 | w2 << 13) ^ w2 >> 10) + this.schedule[i - 7] + ((w15 >> 7 | w15 << 25) ^ (w15 >> 18 | w15 << 14) ^ w15 >> 3) + this.schedule[i - 16];
			}
			uint a = this.h0;
			uint b = this.h1;
			uint c = this.h2;
			uint d = this.h3;
			uint e = this.h4;
			uint f = this.h5;
			uint g = this.h6;
			uint h = this.h7;
			// The body advances round seven times and the loop header once more, so each pass runs
			// eight rounds and 64 rounds take eight passes. The bound must therefore stay a
			// multiple of eight. New values take fresh names (a1–a4, e1–e4) instead of shifting
			// a–h every round, and after the eighth round they land back in a–h in order.
			for (int round = 0; round < 64; round++)
			{
				uint t = h + ((e >> 6 | e << 26) ^ (e >> 11 | e << 21) ^ (e >> 25 | e << 7)) + (e & (f ^ g) ^ g) + iumha.RoundConstants[round] + this.schedule[round];
				uint a1 = t + ((a >> 2 | a << 30) ^ (a >> 13 | a << 19) ^ (a >> 22 | a << 10)) + (a & (b | c) | b & c);
				uint e1 = d + t;
				round++;
				t = g + ((e1 >> 6 | e1 << 26) ^ (e1 >> 11 | e1 << 21) ^ (e1 >> 25 | e1 << 7)) + (e1 & (e ^ f) ^ f) + iumha.RoundConstants[round] + this.schedule[round];
				uint a2 = t + ((a1 >> 2 | a1 << 30) ^ (a1 >> 13 | a1 << 19) ^ (a1 >> 22 | a1 << 10)) + (a1 & (a | b) | a & b);
				uint e2 = c + t;
				round++;
				t = f + ((e2 >> 6 | e2 << 26) ^ (e2 >> 11 | e2 << 21) ^ (e2 >> 25 | e2 << 7)) + (e2 & (e1 ^ e) ^ e) + iumha.RoundConstants[round] + this.schedule[round];
				uint a3 = t + ((a2 >> 2 | a2 << 30) ^ (a2 >> 13 | a2 << 19) ^ (a2 >> 22 | a2 << 10)) + (a2 & (a1 | a) | a1 & a);
				uint e3 = b + t;
				round++;
				t = e + ((e3 >> 6 | e3 << 26) ^ (e3 >> 11 | e3 << 21) ^ (e3 >> 25 | e3 << 7)) + (e3 & (e2 ^ e1) ^ e1) + iumha.RoundConstants[round] + this.schedule[round];
				uint a4 = t + ((a3 >> 2 | a3 << 30) ^ (a3 >> 13 | a3 << 19) ^ (a3 >> 22 | a3 << 10)) + (a3 & (a2 | a1) | a2 & a1);
				uint e4 = a + t;
				round++;
				t = e1 + ((e4 >> 6 | e4 << 26) ^ (e4 >> 11 | e4 << 21) ^ (e4 >> 25 | e4 << 7)) + (e4 & (e3 ^ e2) ^ e2) + iumha.RoundConstants[round] + this.schedule[round];
				d = t + ((a4 >> 2 | a4 << 30) ^ (a4 >> 13 | a4 << 19) ^ (a4 >> 22 | a4 << 10)) + (a4 & (a3 | a2) | a3 & a2);
				h = a1 + t;
				round++;
				t = e2 + ((h >> 6 | h << 26) ^ (h >> 11 | h << 21) ^ (h >> 25 | h << 7)) + (h & (e4 ^ e3) ^ e3) + iumha.RoundConstants[round] + this.schedule[round];
				c = t + ((d >> 2 | d << 30) ^ (d >> 13 | d << 19) ^ (d >> 22 | d << 10)) + (d & (a4 | a3) | a4 & a3);
				g = a2 + t;
				round++;
				t = e3 + ((g >> 6 | g << 26) ^ (g >> 11 | g << 21) ^ (g >> 25 | g << 7)) + (g & (h ^ e4) ^ e4) + iumha.RoundConstants[round] + this.schedule[round];
				b = t + ((c >> 2 | c << 30) ^ (c >> 13 | c << 19) ^ (c >> 22 | c << 10)) + (c & (d | a4) | d & a4);
				f = a3 + t;
				round++;
				t = e4 + ((f >> 6 | f << 26) ^ (f >> 11 | f << 21) ^ (f >> 25 | f << 7)) + (f & (g ^ h) ^ h) + iumha.RoundConstants[round] + this.schedule[round];
				a = t + ((b >> 2 | b << 30) ^ (b >> 13 | b << 19) ^ (b >> 22 | b << 10)) + (b & (c | d) | c & d);
				e = a4 + t;
			}
			// Adds this block's result onto the previous state word by word, wrapping modulo 2^32,
			// which chains the block to the ones before it.
			this.h0 = a + this.h0;
			this.h1 = b + this.h1;
			this.h2 = c + this.h2;
			this.h3 = d + this.h3;
			this.h4 = e + this.h4;
			this.h5 = f + this.h5;
			this.h6 = g + this.h6;
			this.h7 = h + this.h7;
		}
		/// <summary>
		/// Sixty-four constants, one per round, read by round index in qbtsc.
		/// </summary>
		private static uint[] RoundConstants = new uint[]
		{
			1116352408u,
			1899447441u,
			3049323471u,
			3921009573u,
			961987163u,
			1508970993u,
			2453635748u,
			2870763221u,
			3624381080u,
			310598401u,
			607225278u,
			1426881987u,
			1925078388u,
			2162078206u,
			2614888103u,
			3248222580u,
			3835390401u,
			4022224774u,
			264347078u,
			604807628u,
			770255983u,
			1249150122u,
			1555081692u,
			1996064986u,
			2554220882u,
			2821834349u,
			2952996808u,
			3210313671u,
			3336571891u,
			3584528711u,
			113926993u,
			338241895u,
			666307205u,
			773529912u,
			1294757372u,
			1396182291u,
			1695183700u,
			1986661051u,
			2177026350u,
			2456956037u,
			2730485921u,
			2820302411u,
			3259730800u,
			3345764771u,
			3516065817u,
			3600352804u,
			4094571909u,
			275423344u,
			430227734u,
			506948616u,
			659060556u,
			883997877u,
			958139571u,
			1322822218u,
			1537002063u,
			1747873779u,
			1955562222u,
			2024104815u,
			2227730452u,
			2361852424u,
			2428436474u,
			2756734187u,
			3204031479u,
			3329325298u
		};
	}
}
