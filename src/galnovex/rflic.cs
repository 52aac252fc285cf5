namespace galnovex
{
	/// <summary>
	/// Fills a segment asynchronously and returns the number of items written into it.
	/// </summary>
	internal delegate System.Threading.Tasks.Task<int> rflic<T0>(System.ArraySegment<T0> segment);
}
