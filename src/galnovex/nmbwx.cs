namespace galnovex
{
	/// <summary>
	/// Storage kind for bxvus: items are written into a fixed region of the caller's array, which
	/// never grows; adding past its end throws.
	/// </summary>
	internal struct nmbwx<T>
	{
	}
}
