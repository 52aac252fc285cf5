namespace galnovex
{
	/// <summary>
	/// Byte-sized enumeration with two members, zero and one.
	/// </summary>
	internal enum fvsgx : byte
	{
		katsj,
		extub
	}
}
