/*
 * Extension helpers that wrap a TlsChannel in another channel. One adds application-data
 * protection built from a key and IV buffer, and the other adds a wrapper whose disposal a shared
 * flag can suppress.
 */
using System;

namespace Rebex.Net.Tls13
{
	static class TlsChannelTransferUtils
	{
		public static TlsChannel IncludeApplicationDataProtection(this TlsChannel channel, ReadOnlyMemory<byte> keyAndIVArray, EndPointRole role)
		{
			if (channel == null)
			{
				throw new ArgumentNullException(nameof(channel));
			}

			TlsInitialApplicationDataProtectionChannel inited = new TlsInitialApplicationDataProtectionChannel(channel, keyAndIVArray);

			// Only the server side calls OverrideSendSplitterIfNegotiated; a client gets the new
			// wrapper unchanged.
			if (role == EndPointRole.Server)
			{
				inited.OverrideSendSplitterIfNegotiated();
			}

			return inited;
		}

		public static TlsChannel AsPointerReleaseData(this TlsChannel channel, YesNoFlagRef suppressCleanupSwitch)
		{
			if (channel == null)
			{
				throw new ArgumentNullException(nameof(channel));
			}

			return new TlsCustomDisposalChannel(channel, suppressCleanupSwitch);
		}
	}
}
