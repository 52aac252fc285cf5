namespace galnovex
{
	/// <summary>
	/// A handler attached to TLS parameters; while one is attached, the plain channel is wrapped before TLS runs over it.
	/// </summary>
	internal class welmm
	{
	}
}
