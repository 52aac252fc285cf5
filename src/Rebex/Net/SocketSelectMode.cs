namespace Rebex.Net
{
	/// <summary>
	/// Condition a socket poll waits for.
	/// </summary>
	public enum SocketSelectMode
	{
		/// <summary>Data can be read, or the connection was closed.</summary>
		SelectRead = 0,
	}
}
