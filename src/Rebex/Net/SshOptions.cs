using System;

namespace Rebex.Net
{
	/// <summary>
	/// Set of SSH session options, one bit each. The bits are named by the constants of the code
	/// that uses them, such as bit 21 (2097152) and bit 22 (4194304).
	/// </summary>
	[Flags]
	public enum SshOptions
	{
	}
}
