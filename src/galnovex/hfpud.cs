/*
 * A size in bytes of a cipher's block or authentication tag.
 */
using System;

namespace galnovex
{
	internal struct hfpud
	{
		private readonly int bytes;

		public hfpud(int bytes)
		{
			if (bytes < 0)
			{
				throw new ArgumentOutOfRangeException("bytes");
			}
			this.bytes = bytes;
		}

		public static explicit operator int(hfpud value)
		{
			return value.bytes;
		}
	}
}
