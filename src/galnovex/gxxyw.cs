/*
 * Five members numbered one through five, so zero is not a member.
 */
namespace galnovex
{
	internal enum gxxyw
	{
		lfoou = 1,
		gkwvv,
		qzqya,
		hzmyk,
		usxuj
	}
}
