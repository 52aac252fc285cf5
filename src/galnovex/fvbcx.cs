/*
 * Shared constant values.
 */
namespace galnovex
{
	internal static class fvbcx
	{
		/// <summary>
		/// The shared empty byte array.
		/// </summary>
		public static readonly byte[] awzez = new byte[0];
	}
}
