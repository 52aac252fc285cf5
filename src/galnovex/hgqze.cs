namespace galnovex
{
	/// <summary>
	/// A buffer handed out by an fplsy allocator: the array (fzicz) together with a twqcv view
	/// of the part of it that was asked for.
	/// </summary>
	internal readonly struct hgqze<T0>
	{
		private readonly twqcv<T0> view;
		private readonly T0[] array;

		public hgqze(twqcv<T0> view, T0[] array)
		{
			this.view = view;
			this.array = array;
		}

		/// <summary>
		/// The allocated array, to be given back to its allocator.
		/// </summary>
		public T0[] fzicz
		{
			get { return array; }
		}
	}
}
