using System;

namespace Rebex.Net
{
	/// <summary>
	/// Set of SSH key exchange algorithms.
	/// </summary>
	[Flags]
	public enum SshKeyExchangeAlgorithm
	{
		/// <summary>No algorithm.</summary>
		None = 0,
	}
}
