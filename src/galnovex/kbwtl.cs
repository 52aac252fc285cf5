namespace galnovex
{
	/// <summary>
	/// Direction of a logged TLS message.
	/// </summary>
	internal enum kbwtl
	{
		/// <summary>The message was sent.</summary>
		vpeuk = 0,

		/// <summary>The message was received.</summary>
		uhspd = 1,
	}
}
