namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Whether an algorithm with given parameters is supported.
	/// </summary>
	public enum AlgorithmSupport
	{
		/// <summary>Supported.</summary>
		Supported = 1,
	}
}
