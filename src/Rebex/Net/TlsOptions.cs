using System;

namespace Rebex.Net
{
	/// <summary>
	/// Options that switch off individual TLS behaviours.
	/// </summary>
	[Flags]
	public enum TlsOptions
	{
		/// <summary>No options.</summary>
		None = 0,

		/// <summary>Negotiated sessions are not cached for resumption.</summary>
		DoNotCacheSessions = 1,

		/// <summary>The extended master secret extension (RFC 7627) is not used.</summary>
		DisableExtendedMasterSecret = 2,

		/// <summary>The ClientHello is not padded (RFC 7685).</summary>
		DisableClientHelloPadding = 4,
	}
}
