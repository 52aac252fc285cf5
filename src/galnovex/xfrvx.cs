namespace galnovex
{
	/// <summary>
	/// Scope of a stored key: vnwop unset, rfcyw the current user, rqokm the machine.
	/// </summary>
	internal enum xfrvx : int
	{
		vnwop = 0,
		rfcyw = 1,
		rqokm = 2,
	}
}
