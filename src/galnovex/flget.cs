/*
 * Runs a given action on the first Dispose only; Interlocked.Exchange hands it to one caller even
 * when several threads dispose at once.
 */
using System;
using System.Threading;

namespace galnovex
{
	internal class flget : IDisposable
	{
		private Action action;

		public flget(Action disposeAction)
		{
			if (disposeAction == null)
			{
				throw new ArgumentNullException(@"disposeAction");
			}
			action = disposeAction;
		}

		public void Dispose()
		{
			Action pending = Interlocked.Exchange(ref action, null);
			if (pending != null)
			{
				pending();
			}
		}
	}
}
