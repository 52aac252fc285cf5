/*
 * Reads a doegy without consuming any bytes, matching the empty body written by
 * EndOfEarlyDataSerializer.
 */
namespace galnovex
{
	internal class hhuez : pqxus<doegy>
	{
		public hhuez(pidtv parent, mdwyw helper)
			: base(parent, helper)
		{
		}

		protected override doegy mupqu(teddo reader, dqgwr context)
		{
			return new doegy(context);
		}
	}
}
