/*
 * Holds buffers for AEAD record classes whose nonce is built by XOR. fixedIv is kept as given, not
 * copied. The 12-byte nonce and 13-byte additional-data buffers are rebuilt for every record.
 */

namespace galnovex
{
	internal abstract class lqfxn : efuzd
	{
		protected readonly byte[] kbncp;

		protected readonly byte[] mgvvc;

		protected readonly byte[] frlhf;

		[twiit]
		protected twqcv<byte> rggsl;

		[twiit]
		protected twqcv<byte> tglun;

		public lqfxn(byte[] fixedIv)
		{
			kbncp = fixedIv;
			mgvvc = new byte[12];
			rggsl = mgvvc;
			frlhf = new byte[13];
			tglun = frlhf;
		}
	}
}
