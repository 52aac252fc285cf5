using System.Threading.Tasks;

namespace galnovex
{
	/// <summary>
	/// Tells how many bytes can be read now without waiting.
	/// </summary>
	internal interface tkzyw
	{
		/// <summary>
		/// Completes with the number of bytes available at once.
		/// </summary>
		Task<int> duapl();

		/// <summary>
		/// Text naming the provider in diagnostics.
		/// </summary>
		string necah { get; }
	}
}
