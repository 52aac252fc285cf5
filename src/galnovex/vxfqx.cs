/*
 * Base of the managed block hashes (iumha, yhpkh): collects the input into blocks of hmiuz bytes
 * and hands each full block to qbtsc. At the end it pads the message as the SHA-2 family does (a
 * 0x80 byte, zeros, and the message length in bits, big-endian, in the last yshjf bytes of a
 * block) and takes the digest from juzyk. Reset starts a new message; qisyk and hllsa write a
 * 32-bit and a 64-bit word big-endian for the digest.
 */
using System;
using System.Security.Cryptography;

namespace galnovex
{
	internal abstract class vxfqx : HashAlgorithm
	{
		private byte[] pending;
		private int pendingCount;
		private long messageLength;

		/// <summary>
		/// Block size in bytes.
		/// </summary>
		protected abstract int hmiuz { get; }

		/// <summary>
		/// Size in bytes of the length field that ends the padding.
		/// </summary>
		protected abstract int yshjf { get; }

		/// <summary>
		/// Processes one block of hmiuz bytes from offset.
		/// </summary>
		protected abstract void qbtsc(byte[] block, int offset);

		/// <summary>
		/// The digest from the state after the last block.
		/// </summary>
		protected abstract byte[] juzyk();

		public virtual void Reset()
		{
			pendingCount = 0;
			messageLength = 0;
		}

		public override void Initialize()
		{
			Reset();
		}

		protected override void HashCore(byte[] array, int ibStart, int cbSize)
		{
			int blockSize = hmiuz;
			if (pending == null)
				pending = new byte[blockSize];

			messageLength += cbSize;

			if (pendingCount > 0)
			{
				int n = Math.Min(blockSize - pendingCount, cbSize);
				Buffer.BlockCopy(array, ibStart, pending, pendingCount, n);
				pendingCount += n;
				ibStart += n;
				cbSize -= n;
				if (pendingCount < blockSize)
					return;
				qbtsc(pending, 0);
				pendingCount = 0;
			}

			while (cbSize >= blockSize)
			{
				qbtsc(array, ibStart);
				ibStart += blockSize;
				cbSize -= blockSize;
			}

			if (cbSize > 0)
			{
				Buffer.BlockCopy(array, ibStart, pending, 0, cbSize);
				pendingCount = cbSize;
			}
		}

		protected override byte[] HashFinal()
		{
			int blockSize = hmiuz;
			int lengthSize = yshjf;

			// The 0x80 byte and the length field must fit after the pending bytes; otherwise the
			// padding runs into a second block.
			int padded = pendingCount + 1 + lengthSize <= blockSize ? blockSize : 2 * blockSize;
			byte[] tail = new byte[padded];
			if (pendingCount > 0)
				Buffer.BlockCopy(pending, 0, tail, 0, pendingCount);
			tail[pendingCount] = 0x80;

			ulong bits = (ulong)messageLength << 3;
			for (int i = 0; i < 8; i++)
				tail[padded - 1 - i] = (byte)(bits >> (8 * i));
			// Bits above 64 of a longer length field hold the bits shifted out of messageLength.
			if (lengthSize > 8)
				tail[padded - 9] = (byte)((ulong)messageLength >> 61);

			for (int offset = 0; offset < padded; offset += blockSize)
				qbtsc(tail, offset);

			byte[] digest = juzyk();
			Reset();
			return digest;
		}

		protected void qisyk(byte[] output, int offset, uint value)
		{
			output[offset] = (byte)(value >> 24);
			output[offset + 1] = (byte)(value >> 16);
			output[offset + 2] = (byte)(value >> 8);
			output[offset + 3] = (byte)value;
		}

		protected void hllsa(byte[] output, int offset, ulong value)
		{
			qisyk(output, offset, (uint)(value >> 32));
			qisyk(output, offset + 4, (uint)value);
		}
	}
}
