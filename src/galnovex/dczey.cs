/*
 * Enumeration whose values are not consecutive: 0, 2 and 4.
 */
namespace galnovex
{
	internal enum dczey
	{
		pxbpq = 0,
		quhbw = 2,
		ecmxb = 4
	}
}
