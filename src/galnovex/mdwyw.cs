/*
 * Source of readers over given bytes; a reader handed back through erwrq may be reused.
 */
namespace galnovex
{
	internal interface mdwyw : System.IDisposable
	{
		void erwrq(teddo p0);

		teddo skiba(twqcv<byte> p0);
	}
}
