namespace galnovex
{
	/// <summary>
	/// Scope of a stored key: vnwop unset, rfcyw the current user, rqokm the machine. The same
	/// enum stands in RebexTinyWebServerMerged.2.cs, which is not joined yet; once it joins,
	/// this file goes.
	/// </summary>
	internal enum xfrvx : int
	{
		vnwop = 0,
		rfcyw = 1,
		rqokm = 2,
	}
}
