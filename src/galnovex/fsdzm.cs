namespace galnovex
{
	/// <summary>
	/// Byte-sized, starting at 1; zero has no named member.
	/// </summary>
	internal enum fsdzm : byte
	{
		ytoqs = 1,
		hqmvl
	}
}
