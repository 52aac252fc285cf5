/*
 * Encrypts outgoing records in place with an AEAD cipher, deriving each nonce from fixedIv and a
 * counter that is never sent.
 */

namespace galnovex
{
	internal class czgkq : lqfxn
	{
		private readonly tkgch encryptor;

		private long sequenceNumber;

		public czgkq(tkgch cipher, byte[] fixedIv)
			: base(fixedIv)
		{
			encryptor = cipher;
		}

		public override int wtekc(byte[] record, int length)
		{
			aqjgp.zutbe(frlhf, 0, sequenceNumber);
			sequenceNumber++;
			System.Array.Copy(record, 0, frlhf, 8, 5);
			kbncp.CopyTo(mgvvc, 0);
			// XORs the counter's 8 bytes into nonce bytes 4 to 11.
			for (int i = 0; i < 8; i++)
			{
				mgvvc[i + 4] ^= frlhf[i];
			}
			twqcv<byte> a = new twqcv<byte>(record, 5, length - 5);
			int num = encryptor.isfjj(a, a, rggsl, eyczm.ruzyn<byte>(record, 5 + a.vczol, 16), tglun);
			// Adds the tag and header: 100 content bytes give num = 121 and a header length of
			// 116.
			num += 16;
			num += 5;
			record[3] = (byte)(num - 5 >> 8);
			record[4] = (byte)(num - 5);
			return num;
		}

		public override void ahrjn()
		{
			encryptor.Dispose();
		}
	}
}
