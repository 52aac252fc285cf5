using System;

namespace Rebex.Net
{
	/// <summary>
	/// Set of SSH host key algorithms.
	/// </summary>
	[Flags]
	public enum SshHostKeyAlgorithm
	{
		/// <summary>No algorithm.</summary>
		None = 0,

		/// <summary>Every algorithm.</summary>
		Any = ~0,
	}
}
