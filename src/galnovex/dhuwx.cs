/*
 * Holds the nonce and additional-data buffers shared by the explicit-nonce AEAD record classes.
 * The 12-byte nonce starts with fixedNonce. The 13-byte buffer is filled per record.
 */

namespace galnovex
{
	internal abstract class dhuwx : efuzd
	{
		protected readonly byte[] sjhbq;

		protected readonly byte[] ielwq;

		[twiit]
		protected twqcv<byte> rvbvc;

		[twiit]
		protected twqcv<byte> kxjhp;

		public dhuwx(byte[] fixedNonce)
		{
			sjhbq = new byte[12];
			rvbvc = sjhbq;
			ielwq = new byte[13];
			kxjhp = ielwq;
			// A fixedNonce longer than 12 bytes makes CopyTo throw.
			fixedNonce.CopyTo(sjhbq, 0);
		}
	}
}
