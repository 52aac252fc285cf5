namespace galnovex
{
	/// <summary>
	/// Origin of a file seek.
	/// </summary>
	internal enum zlqyh
	{
		/// <summary>The start of the file.</summary>
		gjbxa = 0,

		/// <summary>The current position.</summary>
		lrusq = 1,

		/// <summary>The end of the file.</summary>
		cprkc = 2,
	}
}
