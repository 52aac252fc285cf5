/*
 * Additional authenticated data of a protected record: the five-byte record header that the
 * AEAD cipher binds to the ciphertext.
 */
namespace galnovex
{
	internal struct bqnly
	{
		private readonly twqcv<byte> data;

		public bqnly(twqcv<byte> data)
		{
			this.data = data;
		}

		public static explicit operator twqcv<byte>(bqnly value)
		{
			return value.data;
		}
	}
}
