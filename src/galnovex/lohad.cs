/*
 * An asynchronous queue contract; htnwv implements it.
 * Offers both a synchronous and a task-returning way to pass in a T0. It also offers a
 * cancellable way to take one out, and vuznh returns an array.
 */
namespace galnovex
{
	interface lohad<T0> : System.IDisposable
	{
		void edzbt(T0 p0);

		System.Threading.Tasks.Task bdaqe(T0 p0);

		System.Threading.Tasks.Task<T0> kqphz(System.Threading.CancellationToken p0);

		T0[] vuznh();
	}
}
