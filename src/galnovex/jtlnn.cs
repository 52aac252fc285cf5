/*
 * Range checks on integer values.
 */
namespace galnovex
{
	internal static class jtlnn
	{
		/// <summary>
		/// Tells whether value lies between minimum and maximum, both included.
		/// </summary>
		public static bool avpuv(int value, int minimum, int maximum)
		{
			return value >= minimum && value <= maximum;
		}
	}
}
