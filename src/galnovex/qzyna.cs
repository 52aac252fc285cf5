/*
 * Decrypts incoming XOR-nonce AEAD records in place and returns the offset where the plaintext
 * ends.
 */
using System;
using Rebex.Net;

namespace galnovex
{
	internal class qzyna : lqfxn
	{
		private readonly oqpby decryptor;

		private long sequenceNumber;

		public qzyna(oqpby cipher, byte[] fixedIv)
			: base(fixedIv)
		{
			decryptor = cipher;
		}

		public override int wtekc(byte[] record, int length)
		{
			twqcv<byte> a = new twqcv<byte>(record, length - 16, 16);
			// A 121-byte record leaves length 105, which is 100 plaintext bytes after the header.
			length -= 16;
			// Must come before the header is copied into the additional data, so the length there
			// is the plaintext length.
			record[3] = (byte)(length - 5 >> 8);
			record[4] = (byte)(length - 5);
			System.Array.Copy(record, 0, frlhf, 8, 5);
			aqjgp.zutbe(frlhf, 0, sequenceNumber);
			// The counter advances even when decryption then fails, so both sides must process
			// every record in order.
			sequenceNumber++;
			kbncp.CopyTo(mgvvc, 0);
			for (int i = 0; i < 8; i++)
			{
				mgvvc[i + 4] ^= frlhf[i];
			}
			try
			{
				twqcv<byte> b = new twqcv<byte>(record, 5, length - 5);
				return decryptor.xqbca(b, b, rggsl, a, tglun) + 5;
			}
			catch (Exception ex)
			{
				// Decryption failures are rethrown as DecryptionFailed.
				throw new TlsException(mdqmh.vrsrf, ex);
			}
		}

		public override void ahrjn()
		{
			decryptor.Dispose();
		}
	}
}
