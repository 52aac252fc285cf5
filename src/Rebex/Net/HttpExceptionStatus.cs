namespace Rebex.Net
{
	/// <summary>
	/// Cause of an HTTP failure.
	/// </summary>
	public enum HttpExceptionStatus
	{
		/// <summary>A failure of no other kind.</summary>
		GeneralException = 0,

		/// <summary>The socket failed.</summary>
		SocketError = 1,

		/// <summary>The proxy failed.</summary>
		ProxyError = 2,

		/// <summary>The request timed out.</summary>
		Timeout = 3,

		/// <summary>The connection was closed.</summary>
		ConnectionClosed = 4,

		/// <summary>The request was aborted.</summary>
		Aborted = 5,

		/// <summary>The server answered with an error status.</summary>
		ProtocolError = 6,

		/// <summary>The server response is not valid HTTP.</summary>
		InvalidServerResponse = 7,
	}
}
