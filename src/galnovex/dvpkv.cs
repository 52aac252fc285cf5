namespace galnovex
{
	/// <summary>
	/// Creates item collectors.
	/// </summary>
	internal static class dvpkv
	{
		/// <summary>
		/// Creates an empty collector with room for the given number of items.
		/// </summary>
		public static bxvus<T, pwoes<T>> viiwn<T>(int capacity)
		{
			return new bxvus<T, pwoes<T>>(capacity, default(pwoes<T>));
		}
	}
}
