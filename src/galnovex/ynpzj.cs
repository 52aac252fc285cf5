/*
 * Kind of notification a channel wait (ydjqt) is for.
 */
namespace galnovex
{
	internal enum ynpzj : int
	{
		iqfyd = 0,
		ravzq = 1,
		rnyvu = 2,
	}
}
