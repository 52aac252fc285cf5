using System;

namespace galnovex
{
	/// <summary>
	/// Base of the ChaCha20 stream ciphers: argument checks, the four constant state words, the
	/// factory and the re-keying and disposal entry points.
	/// </summary>
	internal abstract class wrgvs : IDisposable
	{
		/// <summary>
		/// Size of one keystream block in bytes.
		/// </summary>
		public const int bmahi = 64;

		/// <summary>
		/// The constant words "expand 32-byte k" read little-endian.
		/// </summary>
		protected const uint dcent = 0x61707865u;

		protected const uint rpijm = 0x3320646eu;

		protected const uint pvzde = 0x79622d32u;

		protected const uint rvmwx = 0x6b206574u;

		private bool disposed;

		/// <summary>
		/// Creates a cipher over a 32-byte key and a 12-byte nonce starting at the given block
		/// counter. The managed implementation serves every requested state.
		/// </summary>
		public static wrgvs qgfbp(byte[] key, byte[] nonce, int counter, ctrar state)
		{
			return new ChaCha20Cipher(key, nonce, counter);
		}

		/// <summary>
		/// Checks that the key has 32 bytes and the nonce 12.
		/// </summary>
		protected static void jtjuc(byte[] key, byte[] nonce)
		{
			if (key == null)
			{
				throw new ArgumentNullException("key");
			}
			if (key.Length != 32)
			{
				throw new ArgumentException("Key must be 32 bytes long.", "key");
			}
			CheckNonce(nonce);
		}

		private static void CheckNonce(byte[] nonce)
		{
			if (nonce == null)
			{
				throw new ArgumentNullException("nonce");
			}
			if (nonce.Length != 12)
			{
				throw new ArgumentException("Nonce must be 12 bytes long.", "nonce");
			}
		}

		/// <summary>
		/// Checks the input and output ranges of a transform call.
		/// </summary>
		protected static void xfnka(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
		{
			if (inputBuffer == null)
			{
				throw new ArgumentNullException("inputBuffer");
			}
			if (outputBuffer == null)
			{
				throw new ArgumentNullException("outputBuffer");
			}
			if (inputOffset < 0 || inputOffset > inputBuffer.Length)
			{
				throw new ArgumentOutOfRangeException("inputOffset");
			}
			if (inputCount < 0 || inputCount > inputBuffer.Length - inputOffset)
			{
				throw new ArgumentOutOfRangeException("inputCount");
			}
			if (outputOffset < 0 || outputOffset > outputBuffer.Length - inputCount)
			{
				throw new ArgumentOutOfRangeException("outputOffset");
			}
		}

		/// <summary>
		/// XORs inputCount bytes with the keystream into the output and returns the count.
		/// </summary>
		public abstract int cssmt(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset);

		/// <summary>
		/// Sets a new nonce and block counter, keeping the key.
		/// </summary>
		public void xknhx(byte[] nonce, int counter)
		{
			if (disposed)
			{
				throw new ObjectDisposedException(GetType().Name);
			}
			CheckNonce(nonce);
			mscoo(nonce, counter);
		}

		protected abstract void mscoo(byte[] nonce, int counter);

		/// <summary>
		/// Writes the first 32 bytes of the next keystream block to the buffer, or to the pointer
		/// when it is not zero.
		/// </summary>
		protected abstract void jtikx(twqcv<byte> buffer, IntPtr pointer);

		protected virtual void tylcr(bool disposing)
		{
			disposed = true;
		}

		public void Dispose()
		{
			tylcr(true);
			GC.SuppressFinalize(this);
		}
	}
}
