namespace Rebex.Net
{
	/// <summary>
	/// Which certificates of its chain an endpoint sends.
	/// </summary>
	public enum TlsCertificateChainMode
	{
		/// <summary>The chain without its root certificate.</summary>
		WithoutRoot = 0,

		/// <summary>Only the end-entity certificate.</summary>
		LeafOnly = 1,

		/// <summary>The chain exactly as supplied.</summary>
		SuppliedChain = 2,
	}
}
