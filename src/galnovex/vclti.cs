/*
 * Disposable struct whose Dispose does nothing and which holds no state.
 */
using System;

namespace galnovex
{
	internal struct vclti : IDisposable
	{
		public void Dispose()
		{
		}
	}
}
