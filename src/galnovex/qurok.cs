/*
 * Decrypts incoming explicit-nonce AEAD records and returns the offset where the plaintext ends.
 */
using System;
using Rebex.Net;

namespace galnovex
{
	internal class qurok : dhuwx
	{
		private readonly oqpby decryptor;

		private long sequenceNumber;

		public qurok(oqpby cipher, byte[] fixedNonce)
			: base(fixedNonce)
		{
			decryptor = cipher;
		}

		public override int wtekc(byte[] record, int length)
		{
			twqcv<byte> a = new twqcv<byte>(record, length - 16, 16);
			// Takes the nonce's last 8 bytes from the record rather than from the local counter.
			Array.Copy(record, 5, sjhbq, 4, 8);
			// Drops the 8 nonce bytes and 16 tag bytes: a 134-byte record gives length 110, which
			// is 105 plaintext bytes.
			length -= 24;
			// Rewritten before being copied into the additional data so it matches the sender's
			// plaintext length.
			record[3] = (byte)(length - 5 >> 8);
			record[4] = (byte)(length - 5);
			Array.Copy(record, 0, ielwq, 8, 5);
			aqjgp.zutbe(ielwq, 0, sequenceNumber);
			// The counter advances even if decryption then fails.
			sequenceNumber++;
			try
			{
				twqcv<byte> b = new twqcv<byte>(record, 13, length - 5);
				twqcv<byte> d = new twqcv<byte>(record, 5, b.vczol);
				return decryptor.xqbca(b, d, rvbvc, a, kxjhp) + 5;
			}
			catch (Exception ex)
			{
				throw new TlsException(mdqmh.vrsrf, ex);
			}
		}

		public override void ahrjn()
		{
			decryptor.Dispose();
		}
	}
}
