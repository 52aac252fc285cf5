namespace galnovex
{
	/// <summary>
	/// Storage kind for bxvus: items live in an array of the builder's own that grows (doubling)
	/// as items are added.
	/// </summary>
	internal struct pwoes<T>
	{
	}
}
