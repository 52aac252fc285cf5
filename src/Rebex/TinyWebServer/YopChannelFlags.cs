using System;

namespace Rebex.TinyWebServer
{
	/// <summary>
	/// Options of a YopChannel.
	/// </summary>
	[Flags]
	public enum YopChannelFlags
	{
		/// <summary>No options.</summary>
		None = 0,

		/// <summary>The inner channel is unwrapped.</summary>
		UnwrapInnerChannel = 1,
	}
}
