namespace Rebex
{
	/// <summary>
	/// Life-cycle state of a channel.
	/// </summary>
	public enum ChannelState
	{
		/// <summary>Not a valid state; rejected when a channel is created.</summary>
		None = 0,

		/// <summary>Created and usable.</summary>
		Created = 1,

		/// <summary>Shutting down.</summary>
		ShutdownInProgress = 2,

		/// <summary>Shut down.</summary>
		ShutdownCompleted = 3,

		/// <summary>Being disposed.</summary>
		DisposeInProgress = 4,

		/// <summary>Disposed.</summary>
		Disposed = 5,
	}
}
