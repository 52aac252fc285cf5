namespace galnovex
{
	/// <summary>
	/// Scope of a stored key: rfcyw for the current user, rqokm for the machine.
	/// </summary>
	internal enum xfrvx
	{
		rfcyw,
		rqokm
	}
}
