/*
 * Values 0 and 1, then 3 through 6, then 15; the value 2 is skipped.
 */
namespace galnovex
{
	internal enum hyifd
	{
		yaobt,
		pcjxx,
		lwukr = 3,
		xyfpr,
		rgysp,
		latik,
		hwnno = 15
	}
}
