namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Tells where an algorithm is available.
	/// </summary>
	public enum AlgorithmAvailability
	{
		/// <summary>The algorithm is not available.</summary>
		Unavailable = 0,

		/// <summary>The algorithm is available on every platform.</summary>
		Available = 1,

		/// <summary>The algorithm is available only where the platform provides it.</summary>
		PlatformDependent = 2,
	}
}
