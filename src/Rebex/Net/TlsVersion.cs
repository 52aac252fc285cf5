using System;

namespace Rebex.Net
{
	/// <summary>
	/// Set of TLS/SSL protocol versions a connection may use.
	/// </summary>
	[Flags]
	public enum TlsVersion
	{
		/// <summary>No version.</summary>
		None = 0,

		/// <summary>TLS 1.0.</summary>
		TLS10 = 1,

		/// <summary>TLS 1.1.</summary>
		TLS11 = 2,

		/// <summary>TLS 1.2.</summary>
		TLS12 = 4,

		/// <summary>TLS 1.3.</summary>
		TLS13 = 8,

		/// <summary>SSL 3.0 (deprecated).</summary>
		SSL30 = 16,

		/// <summary>The versions negotiated with the legacy (pre-1.3) handshake: TLS 1.0, 1.1 and 1.2.</summary>
		Any = TLS10 | TLS11 | TLS12,
	}
}
