/*
 * An AEAD encryptor: isfjj seals one record's plaintext and returns the number of bytes written.
 */
namespace galnovex
{
	internal interface tkgch : System.IDisposable
	{
		int isfjj(twqcv<byte> p0, twqcv<byte> p1, twqcv<byte> p2, twqcv<byte> p3, twqcv<byte> p4);
	}
}
