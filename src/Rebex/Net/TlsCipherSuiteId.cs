namespace Rebex.Net
{
	/// <summary>
	/// TLS 1.0-1.2 cipher suite, valued by its two-byte wire code.
	/// </summary>
	public enum TlsCipherSuiteId : ushort
	{
		/// <summary>TLS_NULL_WITH_NULL_NULL.</summary>
		NULL = 0x0000,
	}
}
