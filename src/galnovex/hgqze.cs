namespace galnovex
{
	/// <summary>
	/// A buffer taken from an <see cref="fplsy{T0}"/> allocator: a view of it and the array itself.
	/// </summary>
	internal struct hgqze<T>
	{
		private readonly twqcv<T> view;
		private readonly T[] array;

		public hgqze(twqcv<T> view, T[] array)
		{
			this.view = view;
			this.array = array;
		}

		/// <summary>
		/// Gets the array, which goes back to the allocator.
		/// </summary>
		public T[] fzicz
		{
			get { return array; }
		}
	}
}
