namespace galnovex
{
	/// <summary>
	/// Allocator for a bxvus that writes into a fixed array of the caller's: it hands out no
	/// buffers (so the builder cannot grow past the array) and has none to take back.
	/// </summary>
	internal struct nmbwx<T0> : fplsy<T0>
	{
		public hgqze<T0> nuxkx(int capacity)
		{
			throw new System.InvalidOperationException("The list builder's fixed array is full.");
		}

		public void easvl(hgqze<T0> item)
		{
		}
	}
}
