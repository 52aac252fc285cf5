/*
 * Computes an HMAC as a KeyedHashAlgorithm over a supplied hash transform. The constructor builds
 * the inner and outer pads once. HashCore feeds the inner pad before the first data, and HashFinal
 * hashes the inner digest under the outer pad. The instance is then ready for another message.
 */
using System;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// HMAC (RFC 2104) over a hash transform: H((K ^ opad) || H((K ^ ipad) || data)). The block
	/// size is 128 bytes for digests of 384 bits or more and 64 bytes otherwise.
	/// </summary>
	internal class HMAC : System.Security.Cryptography.KeyedHashAlgorithm
	{
		private readonly IHashTransform hash;

		private readonly byte[] innerPad;

		private readonly byte[] outerPad;

		private bool started;

		public HMAC(IHashTransform hash, byte[] key)
		{
			if (hash == null)
			{
				throw new ArgumentNullException("hash");
			}
			if (key == null)
			{
				throw new ArgumentNullException("key");
			}
			this.hash = hash;
			HashSizeValue = hash.HashSize;
			// For example, a 256-bit digest gets a 64-byte block and a 384-bit digest gets a
			// 128-byte block.
			int blockSize = hash.HashSize >= 384 ? 128 : 64;
			byte[] k = key;
			// A key longer than the block is replaced by its digest. A shorter key is zero-padded
			// in the loop below.
			if (k.Length > blockSize)
			{
				hash.Reset();
				hash.Process(k, 0, k.Length);
				k = hash.GetHash();
				hash.Reset();
			}
			// KeyValue holds the caller's original key, not the hashed one.
			KeyValue = (byte[])key.Clone();
			innerPad = new byte[blockSize];
			outerPad = new byte[blockSize];
			for (int i = 0; i < blockSize; i++)
			{
				byte b = i < k.Length ? k[i] : (byte)0;
				innerPad[i] = (byte)(b ^ 0x36);
				outerPad[i] = (byte)(b ^ 0x5c);
			}
		}

		public override void Initialize()
		{
			hash.Reset();
			started = false;
		}

		protected override void HashCore(byte[] array, int ibStart, int cbSize)
		{
			if (!started)
			{
				hash.Reset();
				hash.Process(innerPad, 0, innerPad.Length);
				started = true;
			}
			hash.Process(array, ibStart, cbSize);
		}

		protected override byte[] HashFinal()
		{
			// With no data processed, the inner hash still covers the inner pad.
			if (!started)
			{
				hash.Reset();
				hash.Process(innerPad, 0, innerPad.Length);
			}
			byte[] inner = hash.GetHash();
			hash.Reset();
			hash.Process(outerPad, 0, outerPad.Length);
			hash.Process(inner, 0, inner.Length);
			byte[] result = hash.GetHash();
			// Resetting here lets the next message start without calling Initialize.
			hash.Reset();
			started = false;
			return result;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Array.Clear(innerPad, 0, innerPad.Length);
				Array.Clear(outerPad, 0, outerPad.Length);
			}
			base.Dispose(disposing);
		}
	}
}
