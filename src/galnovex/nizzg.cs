/*
 * Fills buffers with cryptographically strong random bytes.
 */
using System.Security.Cryptography;

namespace galnovex
{
	internal static class nizzg
	{
		public static void kckel(byte[] buffer, int offset, int count)
		{
			RandomNumberGenerator.Fill(new System.Span<byte>(buffer, offset, count));
		}
	}
}
