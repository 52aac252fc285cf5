/*
 * An AEAD decryptor: xqbca opens one record's ciphertext and returns the number of plaintext
 * bytes written.
 */
namespace galnovex
{
	internal interface oqpby : System.IDisposable
	{
		int xqbca(twqcv<byte> p0, twqcv<byte> p1, twqcv<byte> p2, twqcv<byte> p3, twqcv<byte> p4);
	}
}
