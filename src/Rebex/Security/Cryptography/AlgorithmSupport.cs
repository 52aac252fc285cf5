namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Tells whether an algorithm can be used.
	/// </summary>
	public enum AlgorithmSupport
	{
		/// <summary>The algorithm cannot be used.</summary>
		Unsupported = 0,

		/// <summary>The algorithm can be used.</summary>
		Supported = 1,
	}
}
