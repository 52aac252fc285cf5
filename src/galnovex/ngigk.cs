/*
 * Shares the constant 8 and a single empty byte array.
 */
namespace galnovex
{
	internal class ngigk
	{
		public const int sspkj = 8;

		public static readonly byte[] xvued = new byte[0];
	}
}
