namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Whether an algorithm is available on this platform.
	/// </summary>
	public enum AlgorithmAvailability
	{
		/// <summary>Available everywhere.</summary>
		Available = 1,

		/// <summary>Available only where the operating system provides it.</summary>
		PlatformDependent = 2,
	}
}
