namespace galnovex
{
	/// <summary>
	/// Processes a segment asynchronously and returns the number of items it used.
	/// </summary>
	internal delegate System.Threading.Tasks.Task<int> rhwip<T0>(System.ArraySegment<T0> segment);
}
