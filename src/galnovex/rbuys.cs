namespace galnovex
{
	/// <summary>
	/// Maps an argument to a result.
	/// </summary>
	internal delegate TR rbuys<T, TR>(T arg);
}
