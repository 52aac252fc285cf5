/*
 * cpfxw is true exactly when all pfewu bits of p0 are clear.
 */
namespace galnovex
{
	internal static class pihuy
	{
		public static bool cpfxw(this hxnvj p0)
		{
			return (p0 & hxnvj.pfewu) == 0;
		}
	}
}
