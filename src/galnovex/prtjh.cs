/*
 * A running transcript hash: takes handshake bytes, gives the current digest and can be copied.
 */
namespace galnovex
{
	internal interface prtjh : System.IDisposable
	{
		adims hypej {get;}

		Rebex.Security.Cryptography.HashingAlgorithmId iqnru {get;}

		koluc crgkf {get;}

		void lhzkw(twqcv<byte> p0);

		adims yptmb {get;}

		prtjh ihxor();
	}
}
