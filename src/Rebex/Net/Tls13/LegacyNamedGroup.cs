namespace Rebex.Net.Tls13
{
	/// <summary>
	/// Named groups of TLS 1.2 that TLS 1.3 no longer defines, valued by their wire codes (RFC 7027).
	/// </summary>
	public enum LegacyNamedGroup : ushort
	{
		/// <summary>brainpoolP256r1.</summary>
		brainpoolP256r1 = 26,

		/// <summary>brainpoolP384r1.</summary>
		brainpoolP384r1 = 27,

		/// <summary>brainpoolP512r1.</summary>
		brainpoolP512r1 = 28,
	}
}
