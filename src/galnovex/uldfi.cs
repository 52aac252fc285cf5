/*
 * Flags that foosv.mpvxl takes with a buffer range.
 * uihca is 0, so HasFlag(uihca) is always true. sudjs (3) and dswro (5) each include cexvg's
 * bit 1. A test for sudjs or dswro therefore also matches cexvg, and the order of such tests
 * decides the result.
 */
namespace galnovex
{
	[System.Flags]
	enum uldfi : int
	{
		uihca = 0,
		cexvg = 1,
		sudjs = 3,
		dswro = 5,
	}
}
