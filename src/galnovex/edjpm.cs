using System;

namespace galnovex
{
	/// <summary>
	/// A byte range seen as little-endian 32-bit words. When xvoyo is set the words live in a
	/// separate array indexed from zero, and written words must be copied back by the caller.
	/// </summary>
	internal sealed class edjpm
	{
		private uint[] words;

		private readonly bool copied;

		public edjpm(uint[] words, bool copied)
		{
			this.words = words;
			this.copied = copied;
		}

		/// <summary>
		/// The words.
		/// </summary>
		public uint[] wuzho
		{
			get { return words; }
		}

		/// <summary>
		/// True when wuzho is a separate array starting at the first word of the range.
		/// </summary>
		public bool xvoyo
		{
			get { return copied; }
		}

		/// <summary>
		/// Clears and releases the words.
		/// </summary>
		public void igwvf()
		{
			uint[] current = words;
			words = null;
			if (current != null && copied)
			{
				Array.Clear(current, 0, current.Length);
			}
		}
	}
}
