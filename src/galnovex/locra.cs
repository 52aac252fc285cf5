/*
 * Decrypts records under one set of read keys: mcufy makes the nonce for the next record from the
 * count of records read, and ycixp opens a record with it.
 */
namespace galnovex
{
	internal interface locra : qjoce, System.IDisposable
	{
		int ycixp(twqcv<byte> p0, twqcv<byte> p1, twqcv<byte> p2, twqcv<byte> p3, twqcv<byte> p4);

		void mcufy(bnmqy p0);
	}
}
