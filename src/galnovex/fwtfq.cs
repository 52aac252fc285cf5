using Rebex.Net;

namespace galnovex
{
	/// <summary>
	/// Names two raw SshChannelExtendedDataMode values, 2 and 42, as constants.
	/// </summary>
	internal static class fwtfq
	{
		public const SshChannelExtendedDataMode djykh = (SshChannelExtendedDataMode)2;

		public const SshChannelExtendedDataMode idwvq = (SshChannelExtendedDataMode)42;
	}
}
