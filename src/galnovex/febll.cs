/*
 * Values start at one and skip five, twelve and thirteen.
 */
namespace galnovex
{
	internal enum febll
	{
		bgwuy = 1,
		mbucr,
		hvkim,
		nnebq,
		agrcm = 6,
		rnolj,
		yqbsm,
		lajue,
		rwiss,
		hjxrp,
		vokvc = 14,
		kwzfh,
		dfwst
	}
}
