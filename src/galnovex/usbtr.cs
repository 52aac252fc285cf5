/*
 * Helpers for EC points.
 */
using System;
using System.Security.Cryptography;

namespace galnovex
{
	internal static class usbtr
	{
		/// <summary>
		/// Returns the coordinate size of an uncompressed point: a 4 byte followed by X and Y of
		/// equal length, so a 65-byte point gives 32.
		/// </summary>
		public static int eiawa(byte[] point)
		{
			if (point == null)
				throw new ArgumentNullException("point");
			if (point.Length < 3 || point[0] != 4 || (point.Length & 1) == 0)
				throw new CryptographicException("Unsupported EC key.");

			return (point.Length - 1) / 2;
		}
	}
}
