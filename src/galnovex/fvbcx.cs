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

		/// <summary>
		/// Records protected under one key before a key update is due: 2^24, below the AES-GCM limit
		/// of about 2^24.5 full-size records in RFC 8446 section 5.5.
		/// </summary>
		public const ulong mvgpq = 1UL << 24;
	}
}
