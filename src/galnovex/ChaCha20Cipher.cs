/*
 * Implements the ChaCha20 keystream over a sixteen-word state held in fields: four constant words,
 * eight key words, a block counter and three nonce words. The constructor and mscoo fill that
 * state through Initialize, and mscoo replaces only the nonce and counter. TransformBlock,
 * TransformFinalBlock and cssmt all lead into Process, which makes one 64-byte block per counter
 * value and XORs it with the input, so encryption and decryption are the same call. jtikx runs
 * Process in key-only mode to take the first 32 bytes of the next block, which also advances the
 * counter. tylcr zeroes the state on disposal.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace galnovex
{
	/// <summary>
	/// Initialize and tylcr write the state fields, and Process reads them; blockCounter is the
	/// only field that Process changes.
	/// </summary>
	internal class ChaCha20Cipher : wrgvs
	{
		public const int WordRemainderMask = 3;

		public const int ByteMask = 255;

		public const int BitsPerByte = 8;

		public const int WordShift = 2;

		/// <summary>
		/// State words 0 to 3, loaded from dcent, rpijm, pvzde and rvmwx and never changed by
		/// re-keying through mscoo.
		/// </summary>
		private uint sigma0;

		private uint sigma1;

		private uint sigma2;

		private uint sigma3;

		/// <summary>
		/// State words 4 to 11; each is read little-endian from four consecutive key bytes.
		/// </summary>
		private uint key0;

		private uint key1;

		private uint key2;

		private uint key3;

		private uint key4;

		private uint key5;

		private uint key6;

		private uint key7;

		/// <summary>
		/// State word 12. It goes up by one after every generated block, including a partial tail
		/// block and the key-only block.
		/// </summary>
		private uint blockCounter;

		/// <summary>
		/// State words 13 to 15, read little-endian from nonce bytes 0 to 11.
		/// </summary>
		private uint nonce0;

		private uint nonce1;

		private uint nonce2;

		/// <summary>
		/// Holds the first 32 keystream bytes of the block that the last key-only run of Process
		/// produced.
		/// </summary>
		private ChaCha20Cipher.PolyKey polyKey;

		public ChaCha20Cipher(byte[] key, byte[] nonce, int counter)
		{
			wrgvs.jtjuc(key, nonce);
			this.Initialize(key, nonce, counter, true);
		}

		public virtual bool CanReuseTransform
		{
			get
			{
				return true;
			}
		}

		public virtual bool CanTransformMultipleBlocks
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Only whole 64-byte blocks are accepted because every Process call starts at a fresh
		/// counter block and throws away the unused keystream of a partial one. A stream split
		/// across calls therefore stays continuous only if each call covers whole blocks.
		/// </summary>
		public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
		{
			if (inputCount % 64 > 0)
			{
				throw new ArgumentException("inputCount must be divisible by " + bmahi.ToString());
			}
			return this.cssmt(inputBuffer, inputOffset, inputCount, outputBuffer, outputOffset);
		}

		/// <summary>
		/// Any length is allowed here. A zero count returns an empty array and leaves the counter
		/// unchanged, because Process returns early when there are no words and no tail bytes.
		/// </summary>
		public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
		{
			byte[] array = new byte[inputCount];
			this.cssmt(inputBuffer, inputOffset, inputCount, array, 0);
			return array;
		}

		/// <summary>
		/// Returns inputCount as the number of bytes written. Because the output is input XOR
		/// keystream, the same call both encrypts and decrypts.
		/// </summary>
		public override int cssmt(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
		{
			wrgvs.xfnka(inputBuffer, inputOffset, inputCount, outputBuffer, outputOffset);
			this.Process(inputBuffer, inputOffset, inputCount, outputBuffer, outputOffset, false);
			return inputCount;
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private void Process(byte[] input, int inputOffset, int count, byte[] output, int outputOffset, bool keyOnly)
		{
			int tailBytes = count & 3;
			int wholeLength = count - tailBytes;
			// A null input marks key-only mode. It sets wordCount to a full block so that the loop
			// runs exactly once.
			int wordCount = (input == null) ? 16 : (count - tailBytes >> 2);
			if (wordCount == 0 && tailBytes == 0)
			{
				return;
			}
			// Byte positions where the 0 to 3 trailing bytes begin, after the whole words.
			int inputIndex = inputOffset + wholeLength;
			int outputIndex = outputOffset + wholeLength;
			edjpm inputWords = wjvhg.lksxo(input, inputOffset, wholeLength, true);
			edjpm outputWords = wjvhg.lksxo(output, outputOffset, wholeLength, false);
			try
			{
				uint[] inputData = inputWords.wuzho;
				uint[] outputData = outputWords.wuzho;
				// When xvoyo is set, the word arrays are indexed from zero and the output words
				// are copied back at the end. Otherwise they are addressed at offset divided by
				// four.
				int inputWordIndex = (!inputWords.xvoyo) ? (inputOffset >> 2) : 0;
				int outputWordIndex = (!outputWords.xvoyo) ? (outputOffset >> 2) : 0;
				uint[] block = new uint[16];
				while (wordCount > 0 || tailBytes > 0)
				{
					// Working copy of the state. The fields themselves stay unchanged except for
					// the counter.
					uint x0 = this.sigma0;
					uint x1 = this.sigma1;
					uint x2 = this.sigma2;
					uint x3 = this.sigma3;
					uint x4 = this.key0;
					uint x5 = this.key1;
					uint x6 = this.key2;
					uint x7 = this.key3;
					uint x8 = this.key4;
					uint x9 = this.key5;
					uint x10 = this.key6;
					uint x11 = this.key7;
					uint x12 = this.blockCounter;
					uint x13 = this.nonce0;
					uint x14 = this.nonce1;
					uint x15 = this.nonce2;
					// Each pass is a double round: four quarter-rounds on the columns (0,4,8,12)
					// to (3,7,11,15), then four on the diagonals (0,5,10,15), (1,6,11,12),
					// (2,7,8,13) and (3,4,9,14). Each rotates by 16, 12, 8 and 7, so ten passes
					// give twenty rounds.
					for (int i = 0; i < 10; i++)
					{
						x0 += x4;
						x12 ^= x0;
						x12 = (x12 << 16 | x12 >> 16);
						x8 += x12;
						x4 ^= x8;
						x4 = (x4 << 12 | x4 >> 20);
						x0 += x4;
						x12 ^= x0;
						x12 = (x12 << 8 | x12 >> 24);
						x8 += x12;
						x4 ^= x8;
						x4 = (x4 << 7 | x4 >> 25);
						x1 += x5;
						x13 ^= x1;
						x13 = (x13 << 16 | x13 >> 16);
						x9 += x13;
						x5 ^= x9;
						x5 = (x5 << 12 | x5 >> 20);
						x1 += x5;
						x13 ^= x1;
						x13 = (x13 << 8 | x13 >> 24);
						x9 += x13;
						x5 ^= x9;
						x5 = (x5 << 7 | x5 >> 25);
						x2 += x6;
						x14 ^= x2;
						x14 = (x14 << 16 | x14 >> 16);
						x10 += x14;
						x6 ^= x10;
						x6 = (x6 << 12 | x6 >> 20);
						x2 += x6;
						x14 ^= x2;
						x14 = (x14 << 8 | x14 >> 24);
						x10 += x14;
						x6 ^= x10;
						x6 = (x6 << 7 | x6 >> 25);
						x3 += x7;
						x15 ^= x3;
						x15 = (x15 << 16 | x15 >> 16);
						x11 += x15;
						x7 ^= x11;
						x7 = (x7 << 12 | x7 >> 20);
						x3 += x7;
						x15 ^= x3;
						x15 = (x15 << 8 | x15 >> 24);
						x11 += x15;
						x7 ^= x11;
						x7 = (x7 << 7 | x7 >> 25);
						x0 += x5;
						x15 ^= x0;
						x15 = (x15 << 16 | x15 >> 16);
						x10 += x15;
						x5 ^= x10;
						x5 = (x5 << 12 | x5 >> 20);
						x0 += x5;
						x15 ^= x0;
						x15 = (x15 << 8 | x15 >> 24);
						x10 += x15;
						x5 ^= x10;
						x5 = (x5 << 7 | x5 >> 25);
						x1 += x6;
						x12 ^= x1;
						x12 = (x12 << 16 | x12 >> 16);
						x11 += x12;
						x6 ^= x11;
						x6 = (x6 << 12 | x6 >> 20);
						x1 += x6;
						x12 ^= x1;
						x12 = (x12 << 8 | x12 >> 24);
						x11 += x12;
						x6 ^= x11;
						x6 = (x6 << 7 | x6 >> 25);
						x2 += x7;
						x13 ^= x2;
						x13 = (x13 << 16 | x13 >> 16);
						x8 += x13;
						x7 ^= x8;
						x7 = (x7 << 12 | x7 >> 20);
						x2 += x7;
						x13 ^= x2;
						x13 = (x13 << 8 | x13 >> 24);
						x8 += x13;
						x7 ^= x8;
						x7 = (x7 << 7 | x7 >> 25);
						x3 += x4;
						x14 ^= x3;
						x14 = (x14 << 16 | x14 >> 16);
						x9 += x14;
						x4 ^= x9;
						x4 = (x4 << 12 | x4 >> 20);
						x3 += x4;
						x14 ^= x3;
						x14 = (x14 << 8 | x14 >> 24);
						x9 += x14;
						x4 ^= x9;
						x4 = (x4 << 7 | x4 >> 25);
					}
					// Adding the starting state back in makes the output block impossible to
					// invert back to the key. Without this step the rounds alone could be run
					// backwards.
					x0 += this.sigma0;
					x1 += this.sigma1;
					x2 += this.sigma2;
					x3 += this.sigma3;
					x4 += this.key0;
					x5 += this.key1;
					x6 += this.key2;
					x7 += this.key3;
					x8 += this.key4;
					x9 += this.key5;
					x10 += this.key6;
					x11 += this.key7;
					x12 += this.blockCounter;
					x13 += this.nonce0;
					x14 += this.nonce1;
					x15 += this.nonce2;
					// checked: a counter at uint.MaxValue throws OverflowException instead of
					// wrapping to zero and repeating keystream.
					this.blockCounter = checked(this.blockCounter + 1u);
					if (keyOnly)
					{
						// On little-endian hardware the uint fields of PolyKey already lie in
						// memory as the little-endian keystream bytes.
						if (BitConverter.IsLittleEndian)
						{
							this.polyKey = new ChaCha20Cipher.PolyKey(x0, x1, x2, x3, x4, x5, x6, x7);
							return;
						}
						// On big-endian hardware StateBlock byte-swaps each word, so FirstHalf
						// overlays the same 32 bytes in stream order.
						ChaCha20Cipher.StateBlock stateBlock = new ChaCha20Cipher.StateBlock(x0, x1, x2, x3, x4, x5, x6, x7, x8, x9, x10, x11, x12, x13, x14, x15);
						this.polyKey = stateBlock.FirstHalf;
						return;
					}
					// Words taken from this block: 16 for a full block, fewer only on the last
					// pass.
					int words = Math.Min(wordCount, 16);
					wordCount -= words;
					block[0] = x0;
					block[1] = x1;
					block[2] = x2;
					block[3] = x3;
					block[4] = x4;
					block[5] = x5;
					block[6] = x6;
					block[7] = x7;
					block[8] = x8;
					block[9] = x9;
					block[10] = x10;
					block[11] = x11;
					block[12] = x12;
					block[13] = x13;
					block[14] = x14;
					block[15] = x15;
					for (int k = 0; k < words; k++)
					{
						outputData[outputWordIndex++] = (inputData[inputWordIndex++] ^ block[k]);
					}
					if (words == 16)
					{
						// More whole words or tail bytes may remain, so the next counter block is
						// generated.
						continue;
					}
					// The tail uses the block word after the last whole word. Its low byte goes
					// first, matching the little-endian byte order of the keystream.
					uint tail = block[words];
					while (tailBytes > 0)
					{
						output[outputIndex++] = (byte)(input[inputIndex++] ^ (byte)(tail & 255u));
						tailBytes--;
						tail >>= 8;
					}
				}
				// Words written to a separate array must be copied into the caller's byte buffer.
				// The tail bytes were already written to output directly.
				if (outputWords.xvoyo)
				{
					Buffer.BlockCopy(outputData, 0, output, outputOffset, wholeLength);
				}
			}
			finally
			{
				// Both word views are released even if the loop throws, for example from the
				// checked counter overflow.
				inputWords.igwvf();
				outputWords.igwvf();
			}
		}

		/// <summary>
		/// Re-keys with a new nonce and counter while keeping the key and constant words. A null
		/// key is safe here because Initialize skips the key when initializeKey is false.
		/// </summary>
		protected override void mscoo(byte[] nonce, int counter)
		{
			this.Initialize(null, nonce, counter, false);
		}

		[SecuritySafeCritical]
		protected override void jtikx(twqcv<byte> buffer, IntPtr pointer)
		{
			// Makes one block at the current counter and advances it, so calling mscoo first picks
			// which block supplies the key.
			this.Process(null, 0, 0, null, 0, true);
			// A non-zero pointer receives the 32 bytes directly. Otherwise the buffer is pinned
			// for the write.
			if (pointer != IntPtr.Zero)
			{
				Marshal.StructureToPtr<ChaCha20Cipher.PolyKey>(this.polyKey, pointer, false);
				return;
			}
			pwumw pinnedBuffer = (pwumw)buffer;
			try
			{
				// xhrph is called in the finally block whether or not the write succeeds.
				Marshal.StructureToPtr<ChaCha20Cipher.PolyKey>(this.polyKey, pinnedBuffer.qwpqb(), false);
			}
			finally
			{
				pinnedBuffer.xhrph();
			}
		}

		protected override void tylcr(bool disposing)
		{
			if (disposing)
			{
				// The key, nonce, counter and derived key are cleared only on explicit disposal,
				// before the base class runs its own cleanup.
				this.sigma0 = 0u;
				this.sigma1 = 0u;
				this.sigma2 = 0u;
				this.sigma3 = 0u;
				this.key0 = 0u;
				this.key1 = 0u;
				this.key2 = 0u;
				this.key3 = 0u;
				this.key4 = 0u;
				this.key5 = 0u;
				this.key6 = 0u;
				this.key7 = 0u;
				this.blockCounter = 0u;
				this.nonce0 = 0u;
				this.nonce1 = 0u;
				this.nonce2 = 0u;
				this.polyKey = default(ChaCha20Cipher.PolyKey);
			}
			base.tylcr(disposing);
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private void Initialize(byte[] key, byte[] nonce, int counter, bool initializeKey)
		{
			if (initializeKey)
			{
				ChaCha20Cipher.WordReader keyReader = new ChaCha20Cipher.WordReader(key);
				this.sigma0 = dcent;
				this.sigma1 = rpijm;
				this.sigma2 = pvzde;
				this.sigma3 = rvmwx;
				this.key0 = keyReader[0];
				this.key1 = keyReader[1];
				this.key2 = keyReader[2];
				this.key3 = keyReader[3];
				this.key4 = keyReader[4];
				this.key5 = keyReader[5];
				this.key6 = keyReader[6];
				this.key7 = keyReader[7];
			}
			ChaCha20Cipher.WordReader nonceReader = new ChaCha20Cipher.WordReader(nonce);
			this.blockCounter = (uint)counter;
			this.nonce0 = nonceReader[0];
			this.nonce1 = nonceReader[1];
			this.nonce2 = nonceReader[2];
		}

		/// <summary>
		/// Lays out 16 words as 64 bytes in little-endian order, whatever the platform byte order
		/// is.
		/// </summary>
		[StructLayout(LayoutKind.Explicit, Pack = 1, Size = 64)]
		private struct StateBlock
		{
			[FieldOffset(0)]
			public ChaCha20Cipher.LittleEndianWord Word0;

			[FieldOffset(4)]
			public ChaCha20Cipher.LittleEndianWord Word1;

			[FieldOffset(8)]
			public ChaCha20Cipher.LittleEndianWord Word2;

			[FieldOffset(12)]
			public ChaCha20Cipher.LittleEndianWord Word3;

			[FieldOffset(16)]
			public ChaCha20Cipher.LittleEndianWord Word4;

			[FieldOffset(20)]
			public ChaCha20Cipher.LittleEndianWord Word5;

			[FieldOffset(24)]
			public ChaCha20Cipher.LittleEndianWord Word6;

			[FieldOffset(28)]
			public ChaCha20Cipher.LittleEndianWord Word7;

			[FieldOffset(32)]
			public ChaCha20Cipher.LittleEndianWord Word8;

			[FieldOffset(36)]
			public ChaCha20Cipher.LittleEndianWord Word9;

			[FieldOffset(40)]
			public ChaCha20Cipher.LittleEndianWord Word10;

			[FieldOffset(44)]
			public ChaCha20Cipher.LittleEndianWord Word11;

			[FieldOffset(48)]
			public ChaCha20Cipher.LittleEndianWord Word12;

			[FieldOffset(52)]
			public ChaCha20Cipher.LittleEndianWord Word13;

			[FieldOffset(56)]
			public ChaCha20Cipher.LittleEndianWord Word14;

			[FieldOffset(60)]
			public ChaCha20Cipher.LittleEndianWord Word15;

			/// <summary>
			/// Overlays the first 32 bytes, which are words 0 to 7, as the derived key.
			/// </summary>
			[FieldOffset(0)]
			public ChaCha20Cipher.PolyKey FirstHalf;

			public StateBlock(uint p0, uint p1, uint p2, uint p3, uint p4, uint p5, uint p6, uint p7, uint p8, uint p9, uint p10, uint p11, uint p12, uint p13, uint p14, uint p15)
			{
				this = default(ChaCha20Cipher.StateBlock);
				this.Word0.Set(p0);
				this.Word1.Set(p1);
				this.Word2.Set(p2);
				this.Word3.Set(p3);
				this.Word4.Set(p4);
				this.Word5.Set(p5);
				this.Word6.Set(p6);
				this.Word7.Set(p7);
				this.Word8.Set(p8);
				this.Word9.Set(p9);
				this.Word10.Set(p10);
				this.Word11.Set(p11);
				this.Word12.Set(p12);
				this.Word13.Set(p13);
				this.Word14.Set(p14);
				this.Word15.Set(p15);
			}
		}

		/// <summary>
		/// Exactly 32 bytes with no padding, so StructureToPtr writes precisely the key bytes.
		/// </summary>
		[StructLayout(LayoutKind.Explicit, Pack = 1, Size = 32)]
		private struct PolyKey
		{
			[FieldOffset(0)]
			public byte FirstByte;

			[FieldOffset(0)]
			public uint Word0;

			[FieldOffset(4)]
			public uint Word1;

			[FieldOffset(8)]
			public uint Word2;

			[FieldOffset(12)]
			public uint Word3;

			[FieldOffset(16)]
			public uint Word4;

			[FieldOffset(20)]
			public uint Word5;

			[FieldOffset(24)]
			public uint Word6;

			[FieldOffset(28)]
			public uint Word7;

			public PolyKey(uint p0, uint p1, uint p2, uint p3, uint p4, uint p5, uint p6, uint p7)
			{
				this.FirstByte = 0;
				this.Word0 = p0;
				this.Word1 = p1;
				this.Word2 = p2;
				this.Word3 = p3;
				this.Word4 = p4;
				this.Word5 = p5;
				this.Word6 = p6;
				this.Word7 = p7;
			}
		}

		/// <summary>
		/// One four-byte word whose Value field is stored so that Byte0 to Byte3 come out in
		/// little-endian order.
		/// </summary>
		[StructLayout(LayoutKind.Explicit, Pack = 1, Size = 4)]
		private struct LittleEndianWord
		{
			[FieldOffset(0)]
			public byte Byte0;

			[FieldOffset(1)]
			public byte Byte1;

			[FieldOffset(2)]
			public byte Byte2;

			[FieldOffset(3)]
			public byte Byte3;

			[FieldOffset(0)]
			public uint Value;

			public LittleEndianWord(byte p0, byte p1, byte p2, byte p3)
			{
				this = default(ChaCha20Cipher.LittleEndianWord);
				this.Byte0 = p0;
				this.Byte1 = p1;
				this.Byte2 = p2;
				this.Byte3 = p3;
			}

			public LittleEndianWord(uint p0)
			{
				this = default(ChaCha20Cipher.LittleEndianWord);
				this.Set(p0);
			}

			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			public void Set(uint p0)
			{
				// On big-endian hosts the two masked halves are rotated in opposite directions,
				// which reverses the byte order. On little-endian hosts the value is stored
				// unchanged.
				this.Value = (BitConverter.IsLittleEndian ? p0 : (ChaCha20Cipher.LittleEndianWord.RotateLeft8(p0 & 4278255360u) | ChaCha20Cipher.LittleEndianWord.RotateRight8(p0 & 16711935u)));
			}

			private static uint RotateRight8(uint p0)
			{
				return p0 >> 8 | p0 << 24;
			}

			private static uint RotateLeft8(uint p0)
			{
				return p0 << 8 | p0 >> 24;
			}

			public static implicit operator ChaCha20Cipher.LittleEndianWord(uint value)
			{
				return new ChaCha20Cipher.LittleEndianWord(value);
			}

			public static implicit operator uint(ChaCha20Cipher.LittleEndianWord value)
			{
				return value.Value;
			}
		}

		private struct WordReader
		{
			private byte[] data;

			public WordReader(byte[] p0)
			{
				this.data = p0;
			}

			public uint this[int index]
			{
				get
				{
					// Bytes 01 02 03 04 at index*4 combine to the word 0x04030201, read
					// little-endian whatever the platform byte order.
					int num = index * 4;
					return (uint)((int)this.data[num++] | (int)this.data[num++] << 8 | (int)this.data[num++] << 16 | (int)this.data[num] << 24);
				}
			}
		}
	}
}
