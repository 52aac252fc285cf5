/*
 * The ChaCha20-Poly1305 AEAD encryptor of the TLS 1.3 record sealer: isfjj encrypts one record
 * and writes its 16-byte tag.
 */
namespace galnovex
{
	internal class zsdzb : AeadChaCha20Poly1305TransformBase, tkgch
	{
		public zsdzb(byte[] key)
			: base(key, AeadAlgorithmType.AeadEncryption)
		{
		}

		public int isfjj(twqcv<byte> p0, twqcv<byte> p1, twqcv<byte> p2, twqcv<byte> p3, twqcv<byte> p4)
		{
			return Encrypt(p0, p1, p2, p3, p4);
		}
	}
}
