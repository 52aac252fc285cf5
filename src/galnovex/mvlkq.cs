namespace galnovex
{
	/// <summary>
	/// One of two choices, fpfyi (0) by default.
	/// </summary>
	internal enum mvlkq : byte
	{
		fpfyi = 0,
		advvd = 1,
	}
}
