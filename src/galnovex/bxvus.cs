using System;

namespace galnovex
{
	/// <summary>
	/// Collects items into buffers taken from the allocator TStore, growing as needed, and hands
	/// them out as an array.
	/// </summary>
	internal struct bxvus<T, TStore> where TStore : struct, fplsy<T>
	{
		private TStore allocator;
		private hgqze<T> buffer;
		private int count;

		public bxvus(int capacity, TStore allocator)
		{
			this.allocator = allocator;
			this.buffer = allocator.nuxkx(Math.Max(capacity, 1));
			this.count = 0;
		}

		/// <summary>
		/// Adds an item.
		/// </summary>
		public void nfvgm(T item)
		{
			T[] items = buffer.fzicz;
			if (count == items.Length)
			{
				hgqze<T> larger = allocator.nuxkx(items.Length * 2);
				Array.Copy(items, larger.fzicz, count);
				allocator.easvl(buffer);
				buffer = larger;
				items = larger.fzicz;
			}
			items[count++] = item;
		}

		/// <summary>
		/// Returns the collected items as a new array and gives the buffer back to the allocator.
		/// </summary>
		public T[] azwms()
		{
			T[] result = new T[count];
			if (buffer.fzicz != null)
			{
				Array.Copy(buffer.fzicz, result, count);
				allocator.easvl(buffer);
				buffer = default(hgqze<T>);
				count = 0;
			}
			return result;
		}
	}
}
