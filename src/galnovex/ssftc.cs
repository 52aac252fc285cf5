/*
 * The IV bytes of one record protection, as the record encryptors and decryptors take them
 * (tdwls.zgore, ghkqq.kynjf); it converts to the bytes themselves.
 */
namespace galnovex
{
	internal struct ssftc
	{
		private readonly twqcv<byte> bytes;

		public ssftc(twqcv<byte> value)
		{
			bytes = value;
		}

		public static implicit operator twqcv<byte>(ssftc iv)
		{
			return iv.bytes;
		}
	}
}
