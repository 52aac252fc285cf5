/*
 * The value foosv.owbnx returns.
 * There is no zero member, so default(lpkhk) is 0, which matches none of the names.
 */
namespace galnovex
{
	enum lpkhk : int
	{
		kpfjj = 1,
		dqzqj = 2,
		epgfo = 3,
	}
}
