/*
 * Encrypts outgoing records with an AEAD cipher and sends the 8-byte counter in the clear ahead of
 * the ciphertext.
 */

namespace galnovex
{
	internal class hsxuo : dhuwx
	{
		private readonly tkgch encryptor;

		private long sequenceNumber;

		public hsxuo(tkgch cipher, byte[] fixedNonce)
			: base(fixedNonce)
		{
			encryptor = cipher;
		}

		public override int wtekc(byte[] record, int length)
		{
			aqjgp.zutbe(ielwq, 0, sequenceNumber);
			sequenceNumber++;
			// The header still holds the plaintext length here, so the additional data carries
			// that length.
			System.Array.Copy(record, 0, ielwq, 8, 5);
			System.Array.Copy(ielwq, 0, sjhbq, 4, 8);
			twqcv<byte> a = new twqcv<byte>(record, 5, length - 5);
			// Output starts 8 bytes later than input, leaving room for the explicit nonce and
			// putting the 16-byte tag right after the ciphertext.
			twqcv<byte> b = new twqcv<byte>(record, 13, a.vczol);
			twqcv<byte> d = new twqcv<byte>(record, 13 + a.vczol, 16);
			int num = encryptor.isfjj(a, b, rvbvc, d, kxjhp);
			// For 100 content bytes num = 100 + 16 + 13 = 129 and the header says 124.
			num += 16;
			num += 13;
			record[3] = (byte)(num - 5 >> 8);
			record[4] = (byte)(num - 5);
			// Written only after encryption, since these bytes overlap the plaintext.
			System.Array.Copy(ielwq, 0, record, 5, 8);
			return num;
		}

		public override void ahrjn()
		{
			encryptor.Dispose();
		}
	}
}
