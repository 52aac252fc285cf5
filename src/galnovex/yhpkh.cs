/*
 * Computes the 512-bit and 384-bit members of the SHA-2 family on 64-bit words, with the same
 * structure as the 32-bit iumha. The constructor picks the variant and calls Reset, qbtsc folds
 * one 128-byte block into the eight-word state h0–h7, and juzyk writes the digest from that state.
 * Only h0–h7 carry over between qbtsc calls, so blocks have to be processed in message order, and
 * Reset must run before each new message.
 */
using System;
namespace galnovex
{
	internal class yhpkh : vxfqx
	{
		private ulong h0;
		private ulong h1;
		private ulong h2;
		private ulong h3;
		private ulong h4;
		private ulong h5;
		private ulong h6;
		private ulong h7;
		/// <summary>
		/// The 80-word message schedule, rewritten in full by every qbtsc call.
		/// </summary>
		private ulong[] schedule;
		private bool isSha512;
		private int hashSize;
		public override int HashSize
		{
			get
			{
				return this.hashSize;
			}
		}
		/// <summary>
		/// 128 is the number of bytes qbtsc consumes per call: sixteen 8-byte words.
		/// </summary>
		protected override int hmiuz
		{
			get
			{
				return 128;
			}
		}
		protected override int yshjf
		{
			get
			{
				return 16;
			}
		}
		protected override byte[] juzyk()
		{
			// HashSize / 8 gives 64 bytes for the 512-bit variant and 48 for the 384-bit one. The
			// shorter digest is the first six state words at 8-byte offsets, so h6 and h7 are
			// written only when isSha512 is set.
			byte[] array = new byte[this.HashSize / 8];
			this.hllsa(array, 0, this.h0);
			this.hllsa(array, 8, this.h1);
			this.hllsa(array, 16, this.h2);
			this.hllsa(array, 24, this.h3);
			this.hllsa(array, 32, this.h4);
			this.hllsa(array, 40, this.h5);
			if (this.isSha512)
			{
				this.hllsa(array, 48, this.h6);
				this.hllsa(array, 56, this.h7);
			}
			return array;
		}
		public yhpkh(bool is512)
		{
			this.isSha512 = is512;
			this.hashSize = (is512 ? 512 : 384);
			this.schedule = new ulong[80];
			// Reset reads isSha512 and clears schedule, so both must be assigned before this call.
			this.Reset();
		}
		private ulong ReadUInt64BigEndian(byte[] buffer, ref int offset)
		{
			// Consumes eight bytes, most significant first, and advances offset by 8. Each byte is
			// cast to ulong before it is shifted, because C# masks an int shift count to five
			// bits. Without the cast, << 56 would act as << 24 and corrupt the word.
			return (ulong)buffer[offset++] << 56 | (ulong)buffer[offset++] << 48 | (ulong)buffer[offset++] << 40 | (ulong)buffer[offset++] << 32 | (ulong)buffer[offset++] << 24 | (ulong)buffer[offset++] << 16 | (ulong)buffer[offset++] << 8 | (ulong)buffer[offset++];
		}
		public override void Reset()
		{
			base.Reset();
			Array.Clear(this.schedule, 0, this.schedule.Length);
			// The 384-bit variant starts from its own eight words, not those of the 512-bit one.
			// All eight words take part in every round even though only six are output.
			if (this.isSha512)
			{
				this.h0 = 7640891576956012808uL;
				this.h1 = 13503953896175478587uL;
				this.h2 = 4354685564936845355uL;
				this.h3 = 11912009170470909681uL;
				this.h4 = 5840696475078001361uL;
				this.h5 = 11170449401992604703uL;
				this.h6 = 2270897969802886507uL;
				this.h7 = 6620516959819538809uL;
				return;
			}
			this.h0 = 14680500436340154072uL;
			this.h1 = 7105036623409894663uL;
			this.h2 = 10473403895298186519uL;
			this.h3 = 1526699215303891257uL;
			this.h4 = 7436329637833083697uL;
			this.h5 = 10282925794625328401uL;
			this.h6 = 15784041429090275239uL;
			this.h7 = 5167115440072839076uL;
		}
		protected override void qbtsc(byte[] block, int offset)
		{
			// Words 0–15 are the block read big-endian, so one call reads exactly 128 bytes
			// starting at offset.
			for (int i = 0; i < 16; i++)
			{
				this.schedule[i] = this.ReadUInt64BigEndian(block, ref offset);
			}
			// Words 16–79 add w[i-7] and w[i-16] to rotate-and-shift mixes of w[i-2] and w[i-15].
			// Each rotation is a pair of opposing shifts that sum to 64; for example, w15 >> 1 |
			// w15 << 63 rotates right by 1.
			for (int i = 16; i < 80; i++)
			{
				ulong w2 = this.schedule[i - 2];
				ulong w15 = this.schedule[i - 15];
				this.schedule[i] = ((w2 >> 19 | w2 << 45) ^ (w2 >> 61 | w2 << 3) ^ w2 >> 6) + this.schedule[i - 7] + ((w15 >> 1 | w15 << 63) ^ (w15 >> 8 | w15 << 56) ^ w15 >> 7) + this.schedule[i - 16];
			}
			ulong a = this.h0;
			ulong b = this.h1;
			ulong c = this.h2;
			ulong d = this.h3;
			ulong e = this.h4;
			ulong f = this.h5;
			ulong g = this.h6;
			ulong h = this.h7;
			// The body advances round seven times and the loop header once more, so each pass runs
			// eight rounds and 80 rounds take ten passes. The bound must therefore stay a multiple
			// of eight. New values take fresh names (a1–a4, e1–e4) instead of shifting a–h every
			// round, and after eight rounds they are back in a–h in order.
			for (int round = 0; round < 80; round++)
			{
				ulong t = h + ((e >> 14 | e << 50) ^ (e >> 18 | e << 46) ^ (e >> 41 | e << 23)) + (e & (f ^ g) ^ g) + yhpkh.RoundConstants[round] + this.schedule[round];
				ulong a1 = t + ((a >> 28 | a << 36) ^ (a >> 34 | a << 30) ^ (a >> 39 | a << 25)) + (a & (b | c) | b & c);
				ulong e1 = d + t;
				round++;
				t = g + ((e1 >> 14 | e1 << 50) ^ (e1 >> 18 | e1 << 46) ^ (e1 >> 41 | e1 << 23)) + (e1 & (e ^ f) ^ f) + yhpkh.RoundConstants[round] + this.schedule[round];
				ulong a2 = t + ((a1 >> 28 | a1 << 36) ^ (a1 >> 34 | a1 << 30) ^ (a1 >> 39 | a1 << 25)) + (a1 & (a | b) | a & b);
				ulong e2 = c + t;
				round++;
				t = f + ((e2 >> 14 | e2 << 50) ^ (e2 >> 18 | e2 << 46) ^ (e2 >> 41 | e2 << 23)) + (e2 & (e1 ^ e) ^ e) + yhpkh.RoundConstants[round] + this.schedule[round];
				ulong a3 = t + ((a2 >> 28 | a2 << 36) ^ (a2 >> 34 | a2 << 30) ^ (a2 >> 39 | a2 << 25)) + (a2 & (a1 | a) | a1 & a);
				ulong e3 = b + t;
				round++;
				t = e + ((e3 >> 14 | e3 << 50) ^ (e3 >> 18 | e3 << 46) ^ (e3 >> 41 | e3 << 23)) + (e3 & (e2 ^ e1) ^ e1) + yhpkh.RoundConstants[round] + this.schedule[round];
				ulong a4 = t + ((a3 >> 28 | a3 << 36) ^ (a3 >> 34 | a3 << 30) ^ (a3 >> 39 | a3 << 25)) + (a3 & (a2 | a1) | a2 & a1);
				ulong e4 = a + t;
				round++;
				t = e1 + ((e4 >> 14 | e4 << 50) ^ (e4 >> 18 | e4 << 46) ^ (e4 >> 41 | e4 << 23)) + (e4 & (e3 ^ e2) ^ e2) + yhpkh.RoundConstants[round] + this.schedule[round];
				d = t + ((a4 >> 28 | a4 << 36) ^ (a4 >> 34 | a4 << 30) ^ (a4 >> 39 | a4 << 25)) + (a4 & (a3 | a2) | a3 & a2);
				h = a1 + t;
				round++;
				t = e2 + ((h >> 14 | h << 50) ^ (h >> 18 | h << 46) ^ (h >> 41 | h << 23)) + (h & (e4 ^ e3) ^ e3) + yhpkh.RoundConstants[round] + this.schedule[round];
				c = t + ((d >> 28 | d << 36) ^ (d >> 34 | d << 30) ^ (d >> 39 | d << 25)) + (d & (a4 | a3) | a4 & a3);
				g = a2 + t;
				round++;
				t = e3 + ((g >> 14 | g << 50) ^ (g >> 18 | g << 46) ^ (g >> 41 | g << 23)) + (g & (h ^ e4) ^ e4) + yhpkh.RoundConstants[round] + this.schedule[round];
				b = t + ((c >> 28 | c << 36) ^ (c >> 34 | c << 30) ^ (c >> 39 | c << 25)) + (c & (d | a4) | d & a4);
				f = a3 + t;
				round++;
				t = e4 + ((f >> 14 | f << 50) ^ (f >> 18 | f << 46) ^ (f >> 41 | f << 23)) + (f & (g ^ h) ^ h) + yhpkh.RoundConstants[round] + this.schedule[round];
				a = t + ((b >> 28 | b << 36) ^ (b >> 34 | b << 30) ^ (b >> 39 | b << 25)) + (b & (c | d) | c & d);
				e = a4 + t;
			}
			// Adds this block's result onto the previous state, wrapping modulo 2^64, which chains
			// the block to the ones before it.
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
		/// Eighty constants, one per round, read by round index in qbtsc.
		/// </summary>
		private static ulong[] RoundConstants = new ulong[]
		{
			4794697086780616226uL,
			8158064640168781261uL,
			13096744586834688815uL,
			16840607885511220156uL,
			4131703408338449720uL,
			6480981068601479193uL,
			10538285296894168987uL,
			12329834152419229976uL,
			15566598209576043074uL,
			1334009975649890238uL,
			2608012711638119052uL,
			6128411473006802146uL,
			8268148722764581231uL,
			9286055187155687089uL,
			11230858885718282805uL,
			13951009754708518548uL,
			16472876342353939154uL,
			17275323862435702243uL,
			1135362057144423861uL,
			2597628984639134821uL,
			3308224258029322869uL,
			5365058923640841347uL,
			6679025012923562964uL,
			8573033837759648693uL,
			10970295158949994411uL,
			12119686244451234320uL,
			12683024718118986047uL,
			13788192230050041572uL,
			14330467153632333762uL,
			15395433587784984357uL,
			489312712824947311uL,
			1452737877330783856uL,
			2861767655752347644uL,
			3322285676063803686uL,
			5560940570517711597uL,
			5996557281743188959uL,
			7280758554555802590uL,
			8532644243296465576uL,
			9350256976987008742uL,
			10552545826968843579uL,
			11727347734174303076uL,
			12113106623233404929uL,
			14000437183269869457uL,
			14369950271660146224uL,
			15101387698204529176uL,
			15463397548674623760uL,
			17586052441742319658uL,
			1182934255886127544uL,
			1847814050463011016uL,
			2177327727835720531uL,
			2830643537854262169uL,
			3796741975233480872uL,
			4115178125766777443uL,
			5681478168544905931uL,
			6601373596472566643uL,
			7507060721942968483uL,
			8399075790359081724uL,
			8693463985226723168uL,
			9568029438360202098uL,
			10144078919501101548uL,
			10430055236837252648uL,
			11840083180663258601uL,
			13761210420658862357uL,
			14299343276471374635uL,
			14566680578165727644uL,
			15097957966210449927uL,
			16922976911328602910uL,
			17689382322260857208uL,
			500013540394364858uL,
			748580250866718886uL,
			1242879168328830382uL,
			1977374033974150939uL,
			2944078676154940804uL,
			3659926193048069267uL,
			4368137639120453308uL,
			4836135668995329356uL,
			5532061633213252278uL,
			6448918945643986474uL,
			6902733635092675308uL,
			7801388544844847127uL
		};
	}
}
