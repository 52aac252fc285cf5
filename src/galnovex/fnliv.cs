/*
 * Names two raw SshOptions bit values: 2097152, which is 2 to the 21st, and 4194304, which is 2 to
 * the 22nd.
 */
using Rebex.Net;

namespace galnovex
{
	internal static class fnliv
	{
		public const SshOptions rtzct = (SshOptions)2097152;

		public const SshOptions qjije = (SshOptions)4194304;
	}
}
