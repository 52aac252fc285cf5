/*
 * A size in bytes of an AEAD authentication tag.
 */
using System;

namespace galnovex
{
	internal struct jwnpb
	{
		private readonly int bytes;

		public jwnpb(int bytes)
		{
			if (bytes < 0)
			{
				throw new ArgumentOutOfRangeException("bytes");
			}
			this.bytes = bytes;
		}

		public static explicit operator int(jwnpb value)
		{
			return value.bytes;
		}
	}
}
