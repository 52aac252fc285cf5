/*
 * Pool of disposable items whose base receives one shared delegate that calls Dispose on an item.
 */
using System;

#pragma warning disable 693
#pragma warning disable 1591

namespace galnovex
{
	internal class DisposableItemPool<T0> : rnohy<T0> where T0 : class, IDisposable
	{
		static readonly Action<T0> disposeItem = _ => { _.Dispose(); };

		public DisposableItemPool(int size, T0 item) :
			base(size, item, disposeItem)
		{
		}
	}
}
#pragma warning restore 693
#pragma warning restore 1591
