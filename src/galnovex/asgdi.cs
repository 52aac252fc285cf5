/*
 * Declares one method that maps byte data, two rhmoy values and options to an enxxq.
 */
namespace galnovex
{
	internal interface asgdi
	{
		enxxq<nfyxl> fwymn(twqcv<byte> data, rhmoy<tmiuf> first, rhmoy<yguvg> second, rvwbu options);
	}
}
