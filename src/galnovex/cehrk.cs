/*
 * Three operations on signatures, each of which takes a kicip key.
 */
namespace galnovex
{
	internal interface cehrk
	{
		bool fmoiv(kicip key);

		byte[] wvizg(byte[] encryptedSignature, kicip key);

		byte[] jyncy(byte[] decryptedSignature, kicip key);
	}
}
