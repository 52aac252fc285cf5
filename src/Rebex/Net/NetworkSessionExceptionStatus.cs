namespace Rebex.Net
{
	/// <summary>
	/// Cause of a network session failure.
	/// </summary>
	public enum NetworkSessionExceptionStatus
	{
		/// <summary>A failure of no other kind.</summary>
		UnclassifiableError = 0,

		/// <summary>The socket failed.</summary>
		SocketError = 1,

		/// <summary>The operation timed out.</summary>
		Timeout = 2,

		/// <summary>The connection was closed.</summary>
		ConnectionClosed = 3,

		/// <summary>The operation was aborted.</summary>
		OperationAborted = 4,

		/// <summary>The protocol was broken.</summary>
		ProtocolError = 5,

		/// <summary>The server sent an invalid response.</summary>
		ServerProtocolViolation = 6,
	}
}
