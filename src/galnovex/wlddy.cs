/*
 * AES-GCM support: whether AES-GCM can be used here, and with which block and tag sizes (in bytes),
 * answered by System.Security.Cryptography.AesGcm, and the AES-GCM encryptor (yrndo) and decryptor
 * (kznex) of the TLS record protectors, built on it.
 */
using System;
using System.Security.Cryptography;

namespace galnovex
{
	internal static class wlddy
	{
		public static bool qpyhf
		{
			get
			{
				return AesGcm.IsSupported;
			}
		}

		/// <summary>
		/// AES has a 16-byte block only; the tag size must be one AesGcm accepts.
		/// </summary>
		public static bool dtbjr(int blockSize, int tagSize)
		{
			if (blockSize != 16 || !AesGcm.IsSupported)
			{
				return false;
			}
			KeySizes sizes = AesGcm.TagByteSizes;
			if (tagSize < sizes.MinSize || tagSize > sizes.MaxSize)
			{
				return false;
			}
			return sizes.SkipSize == 0 ? tagSize == sizes.MinSize : (tagSize - sizes.MinSize) % sizes.SkipSize == 0;
		}

		/// <summary>
		/// An AES-GCM encryptor over the key (16 or 32 bytes) with the given block and tag sizes.
		/// </summary>
		public static tkgch yrndo(byte[] key, int blockSize, int tagSize)
		{
			return new Sealer(Create(key, blockSize, tagSize));
		}

		/// <summary>
		/// An AES-GCM decryptor over the key (16 or 32 bytes) with the given block and tag sizes.
		/// </summary>
		public static oqpby kznex(byte[] key, int blockSize, int tagSize)
		{
			return new Opener(Create(key, blockSize, tagSize));
		}

		private static AesGcm Create(byte[] key, int blockSize, int tagSize)
		{
			if (!dtbjr(blockSize, tagSize))
			{
				throw new CryptographicException("AES-GCM is not available with these block and tag sizes.");
			}
			return new AesGcm(key, tagSize);
		}

		/// <summary>
		/// AesGcm refuses input and output that overlap without starting at the same byte (the
		/// TLS 1.2 protectors write 8 bytes before or after their input), so such input is copied.
		/// </summary>
		private static ReadOnlySpan<byte> Input(twqcv<byte> input, twqcv<byte> output)
		{
			if (input.yqnzg == output.yqnzg && input.yuhze != output.yuhze)
			{
				return input.ladlc();
			}
			return input.xkhth.AsSpan();
		}

		/// <summary>
		/// isfjj(plaintext, ciphertext, nonce, tag, associated data) returns the plaintext length.
		/// </summary>
		private sealed class Sealer : tkgch
		{
			private readonly AesGcm aes;

			public Sealer(AesGcm aes)
			{
				this.aes = aes;
			}

			public int isfjj(twqcv<byte> p0, twqcv<byte> p1, twqcv<byte> p2, twqcv<byte> p3, twqcv<byte> p4)
			{
				aes.Encrypt(p2.xkhth.AsSpan(), Input(p0, p1), p1.xkhth.AsSpan(0, p0.vczol), p3.xkhth.AsSpan(), p4.xkhth.AsSpan());
				return p0.vczol;
			}

			public void Dispose()
			{
				aes.Dispose();
			}
		}

		/// <summary>
		/// xqbca(ciphertext, plaintext, nonce, tag, associated data) returns the plaintext length
		/// and throws CryptographicException when the tag does not match.
		/// </summary>
		private sealed class Opener : oqpby
		{
			private readonly AesGcm aes;

			public Opener(AesGcm aes)
			{
				this.aes = aes;
			}

			public int xqbca(twqcv<byte> p0, twqcv<byte> p1, twqcv<byte> p2, twqcv<byte> p3, twqcv<byte> p4)
			{
				aes.Decrypt(p2.xkhth.AsSpan(), Input(p0, p1), p3.xkhth.AsSpan(), p1.xkhth.AsSpan(0, p0.vczol), p4.xkhth.AsSpan());
				return p0.vczol;
			}

			public void Dispose()
			{
				aes.Dispose();
			}
		}
	}
}
