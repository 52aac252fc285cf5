namespace Rebex.Net.Tls13
{
	/// <summary>
	/// Which part of a certificate chain is validated or sent.
	/// </summary>
	public enum ValidationMode
	{
		/// <summary>The chain without its root.</summary>
		WithoutRoot = 0,

		/// <summary>Only the end-entity certificate.</summary>
		LeafOnly = 1,

		/// <summary>The chain as it is.</summary>
		CurrentChain = 2,

		/// <summary>The chain with its root.</summary>
		WithRoot = 3,
	}
}
