/*
 * Bit helpers: xpvki gives the index of the highest set bit of a word (0 for 1, 31 for
 * 0x80000000), so 31 - xpvki is the count of leading zero bits.
 */
using System.Numerics;

namespace galnovex
{
	internal static class uewwp
	{
		public static int xpvki(uint value)
		{
			return BitOperations.Log2(value);
		}
	}
}
