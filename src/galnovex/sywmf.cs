/*
 * Result of a read that may already be complete (glqbr.lczje, glqbr.ayurr): awaiting it yields the
 * value at once when it is there, else waits for the pending operation.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace galnovex
{
	internal struct sywmf<T>
	{
		private readonly ValueTask<T> result;

		public sywmf(ValueTask<T> result)
		{
			this.result = result;
		}

		public ValueTaskAwaiter<T> GetAwaiter()
		{
			return result.GetAwaiter();
		}
	}
}
