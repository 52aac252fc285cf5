namespace galnovex
{
	/// <summary>
	/// Numbered values from 23 to 29.
	/// </summary>
	internal enum oirzl : int
	{
		elpjz = 23,
		riwuj = 24,
		hbinz = 25,
		ewnwq = 26,
		oglcn = 27,
		ccwtr = 28,
		mocll = 29,
	}
}
