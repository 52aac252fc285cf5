namespace galnovex
{
	/// <summary>
	/// What an ajaat value holds: nothing, one item or an array of items.
	/// </summary>
	internal enum uwjvh : byte
	{
		sqoru = 0,
		nbqol = 1,
		wpinq = 2,
	}
}
