/*
 * Tasks that have already finished, for channel calls that complete without waiting.
 */
using System.Threading.Tasks;

namespace Rebex.TinyWebServer
{
	internal static class TaskUtility
	{
		/// <summary>
		/// A task that has already finished successfully.
		/// </summary>
		public static Task CompletedTask
		{
			get { return Task.CompletedTask; }
		}

		/// <summary>
		/// A task that has already finished successfully, returned where there was nothing to do.
		/// </summary>
		public static Task EmptyTask
		{
			get { return Task.CompletedTask; }
		}

		/// <summary>
		/// A task that has already finished with the given result.
		/// </summary>
		public static Task<TResult> FromResult<TResult>(TResult result)
		{
			return Task.FromResult(result);
		}
	}
}
