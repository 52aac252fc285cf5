/*
 * Turns a key of 1 to 256 bytes into a 256-byte permutation in the constructor, then each
 * TransformBlock call steps the i and j indexes through that permutation to make keystream bytes.
 * The indexes and permutation persist between calls, so the stream continues across calls, and
 * Dispose clears them so later calls throw.
 */
using System;
using System.Security.Cryptography;

namespace Rebex.Security.Internal
{
	/// <summary>
	/// The ARCFOUR keystream: the key schedule fills the 256-byte permutation, and each byte of
	/// input is XORed with the next keystream byte, so one transform both encrypts and decrypts.
	/// </summary>
	internal sealed class ArcFourTransform : ICryptoTransform
	{
		/// <summary>
		/// The key-scheduled permutation; it is null once disposed, which TransformBlock checks.
		/// </summary>
		private byte[] state;

		/// <summary>
		/// The i and j indexes keep the keystream position, so input split over several calls gives
		/// the same bytes as one call.
		/// </summary>
		private int i;

		private int j;

		public ArcFourTransform(byte[] key)
		{
			if (key == null)
			{
				throw new ArgumentNullException("key");
			}
			if (key.Length < 1 || key.Length > 256)
			{
				throw new CryptographicException("Invalid key length.");
			}
			state = new byte[256];
			for (int n = 0; n < 256; n++)
			{
				state[n] = (byte)n;
			}
			int k = 0;
			for (int n = 0; n < 256; n++)
			{
				// Key bytes repeat cyclically: with a 5-byte key, n = 7 uses key[2].
				k = (k + state[n] + key[n % key.Length]) & 255;
				byte t = state[n];
				state[n] = state[k];
				state[k] = t;
			}
		}

		public int InputBlockSize
		{
			get { return 1; }
		}

		public int OutputBlockSize
		{
			get { return 1; }
		}

		public bool CanTransformMultipleBlocks
		{
			get { return true; }
		}

		public bool CanReuseTransform
		{
			// Reuse would continue the old keystream, because nothing resets the indexes or
			// permutation.
			get { return false; }
		}

		public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
		{
			if (state == null)
			{
				throw new ObjectDisposedException(GetType().Name);
			}
			if (inputBuffer == null)
			{
				throw new ArgumentNullException("inputBuffer");
			}
			if (outputBuffer == null)
			{
				throw new ArgumentNullException("outputBuffer");
			}
			if (inputOffset < 0 || inputCount < 0 || inputCount > inputBuffer.Length - inputOffset)
			{
				throw new ArgumentOutOfRangeException("inputCount");
			}
			if (outputOffset < 0 || inputCount > outputBuffer.Length - outputOffset)
			{
				throw new ArgumentOutOfRangeException("outputOffset");
			}
			byte[] s = state;
			int x = i;
			int y = j;
			for (int n = 0; n < inputCount; n++)
			{
				x = (x + 1) & 255;
				y = (y + s[x]) & 255;
				byte t = s[x];
				s[x] = s[y];
				s[y] = t;
				outputBuffer[outputOffset + n] = (byte)(inputBuffer[inputOffset + n] ^ s[(s[x] + s[y]) & 255]);
			}
			// The locals are written back only after the loop, so the next call resumes here.
			i = x;
			j = y;
			return inputCount;
		}

		public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
		{
			byte[] output = new byte[inputCount];
			TransformBlock(inputBuffer, inputOffset, inputCount, output, 0);
			return output;
		}

		public void Dispose()
		{
			if (state != null)
			{
				Array.Clear(state, 0, state.Length);
				state = null;
			}
			i = 0;
			j = 0;
		}
	}
}
