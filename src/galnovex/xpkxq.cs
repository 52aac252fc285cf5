/*
 * Reads 32-bit big-endian words from a nonempty byte array, wrapping around its end: with 6 bytes,
 * index 1 takes bytes 4, 5, 0 and 1.
 */
using System;

namespace galnovex
{
	internal struct xpkxq
	{
		private readonly byte[] data;

		public uint this[int index]
		{
			get
			{
				int num = index * 4;
				int num2 = data.Length;
				return (uint)((data[num % num2] << 24) | (data[(num + 1) % num2] << 16) | (data[(num + 2) % num2] << 8) | data[(num + 3) % num2]);
			}
		}

		public xpkxq(byte[] array)
		{
			if (array == null)
			{
				throw new ArgumentNullException(@"array");
			}
			if (array.Length == 0)
			{
				throw new ArgumentException(@"Array cannot be empty");
			}
			data = array;
		}
	}
}
