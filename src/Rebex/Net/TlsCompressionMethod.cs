namespace Rebex.Net
{
	/// <summary>
	/// Record compression negotiated by TLS.
	/// </summary>
	public enum TlsCompressionMethod
	{
		/// <summary>No compression.</summary>
		None = 0,
	}
}
