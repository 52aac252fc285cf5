/*
 * Values run from zero to two, skip three, and continue at four, five and six.
 */
namespace galnovex
{
	internal enum eemix
	{
		mugay,
		zxsnj,
		bafeo,
		vddys = 4,
		csnqt,
		phxwo
	}
}
