namespace Rebex.Net
{
	/// <summary>
	/// Connection state of a socket.
	/// </summary>
	public enum SocketState
	{
		/// <summary>Not connected.</summary>
		NotConnected = 0,

		/// <summary>Connected.</summary>
		Connected = 1,

		/// <summary>Connected once, now closed by the peer.</summary>
		Closed = 2,
	}
}
