/*
 * The ChaCha20-Poly1305 AEAD decryptor of the TLS 1.3 record opener: xqbca checks the 16-byte
 * tag and decrypts one record, throwing CryptographicException on a tag mismatch.
 */
namespace galnovex
{
	internal class pmaak : AeadChaCha20Poly1305TransformBase, oqpby
	{
		public pmaak(byte[] key)
			: base(key, AeadAlgorithmType.AeadDecryption)
		{
		}

		public int xqbca(twqcv<byte> p0, twqcv<byte> p1, twqcv<byte> p2, twqcv<byte> p3, twqcv<byte> p4)
		{
			return DecryptAndVerify(p0, p1, p2, p3, p4);
		}
	}
}
