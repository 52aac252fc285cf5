namespace Rebex.Security.Cryptography
{
	/// <summary>
<<<<<<< HEAD
	/// Tells whether an algorithm can be used.
	/// </summary>
	public enum AlgorithmSupport
	{
		/// <summary>The algorithm cannot be used.</summary>
		Unsupported = 0,

		/// <summary>The algorithm can be used.</summary>
=======
	/// Whether an algorithm with given parameters is supported.
	/// </summary>
	public enum AlgorithmSupport
	{
		/// <summary>Supported.</summary>
>>>>>>> helpers-enums
		Supported = 1,
	}
}
