using System;

namespace galnovex
{
	/// <summary>
	/// A byte range seen as little-endian 64-bit words. When cteoi is set the words live in a
	/// separate array indexed from zero.
	/// </summary>
	internal sealed class mfsah
	{
		private ulong[] words;

		private readonly bool copied;

		public mfsah(ulong[] words, bool copied)
		{
			this.words = words;
			this.copied = copied;
		}

		/// <summary>
		/// The words.
		/// </summary>
		public ulong[] bbdms
		{
			get { return words; }
		}

		/// <summary>
		/// True when bbdms is a separate array starting at the first word of the range.
		/// </summary>
		public bool cteoi
		{
			get { return copied; }
		}

		/// <summary>
		/// Clears and releases the words.
		/// </summary>
		public void xyxxj()
		{
			ulong[] current = words;
			words = null;
			if (current != null && copied)
			{
				Array.Clear(current, 0, current.Length);
			}
		}
	}
}
