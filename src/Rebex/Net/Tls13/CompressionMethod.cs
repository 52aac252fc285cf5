namespace Rebex.Net.Tls13
{
	/// <summary>
	/// TLS record compression method, valued by its wire code.
	/// </summary>
	public enum CompressionMethod : byte
	{
		/// <summary>No compression.</summary>
		none = 0,

		/// <summary>DEFLATE (RFC 3749).</summary>
		deflate = 1,
	}
}
