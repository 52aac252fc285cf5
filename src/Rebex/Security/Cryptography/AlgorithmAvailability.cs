namespace Rebex.Security.Cryptography
{
	/// <summary>
<<<<<<< HEAD
	/// Tells where an algorithm is available.
	/// </summary>
	public enum AlgorithmAvailability
	{
		/// <summary>The algorithm is not available.</summary>
		Unavailable = 0,

		/// <summary>The algorithm is available on every platform.</summary>
		Available = 1,

		/// <summary>The algorithm is available only where the platform provides it.</summary>
=======
	/// Whether an algorithm is available on this platform.
	/// </summary>
	public enum AlgorithmAvailability
	{
		/// <summary>Available everywhere.</summary>
		Available = 1,

		/// <summary>Available only where the operating system provides it.</summary>
>>>>>>> helpers-enums
		PlatformDependent = 2,
	}
}
