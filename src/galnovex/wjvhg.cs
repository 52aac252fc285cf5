using System;

namespace galnovex
{
	/// <summary>
	/// Views byte ranges as little-endian words. The words are always held in a separate array;
	/// whole words only, a tail shorter than a word is left out.
	/// </summary>
	internal static class wjvhg
	{
		/// <summary>
		/// Views length bytes from offset as 32-bit words, reading the bytes in when readInput
		/// is set. A null array gives an empty view.
		/// </summary>
		public static edjpm lksxo(byte[] data, int offset, int length, bool readInput)
		{
			uint[] words = new uint[length >> 2];
			if (data != null && readInput)
			{
				for (int i = 0; i < words.Length; i++)
				{
					int p = offset + (i << 2);
					words[i] = (uint)(data[p] | data[p + 1] << 8 | data[p + 2] << 16 | data[p + 3] << 24);
				}
			}
			return new edjpm(words, true);
		}

		/// <summary>
		/// Views length bytes from offset as 64-bit words, reading the bytes in when readInput
		/// is set. A null array gives an empty view.
		/// </summary>
		public static mfsah vkziz(byte[] data, int offset, int length, bool readInput)
		{
			ulong[] words = new ulong[length >> 3];
			if (data != null && readInput)
			{
				for (int i = 0; i < words.Length; i++)
				{
					int p = offset + (i << 3);
					uint low = (uint)(data[p] | data[p + 1] << 8 | data[p + 2] << 16 | data[p + 3] << 24);
					uint high = (uint)(data[p + 4] | data[p + 5] << 8 | data[p + 6] << 16 | data[p + 7] << 24);
					words[i] = (ulong)high << 32 | low;
				}
			}
			return new mfsah(words, true);
		}
	}
}
