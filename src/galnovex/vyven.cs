/*
 * Encrypts records under one set of write keys: zkcco makes the nonce for the next record from
 * the count of records written, and drcpo seals a record with it.
 */
namespace galnovex
{
	internal interface vyven : qjoce, System.IDisposable
	{
		void zkcco(vefmy p0);

		int drcpo(twqcv<byte> p0, twqcv<byte> p1, twqcv<byte> p2, twqcv<byte> p3, twqcv<byte> p4);
	}
}
