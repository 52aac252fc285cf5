/*
 * Keeps a fixed-capacity, lock-guarded stack of reusable items. Take pops the newest idle item or
 * builds one with CreateItem, and Return pushes an item back or destroys it when the stack is
 * full.
 */
using System;

#pragma warning disable 693
#pragma warning disable 1591

namespace galnovex
{
	internal abstract class ObjectPool<T0> : IDisposable
	{
		readonly T0[] items;
		int count = 0;
		readonly object syncroot = new object();

		protected abstract T0 CreateItem();

		protected ObjectPool(int size)
		{
			this.items = new T0[size];
		}

		protected virtual void OnReturn(T0 material)
		{
		}

		protected virtual void Destroy(T0 material)
		{
		}

		public void Dispose()
		{
			// Destroys only idle items; items currently taken or rented are not touched.
			lock (this.syncroot)
			{
				while (this.count > 0)
				{
					T0 s = this.items[--this.count];
					this.Destroy(s);
				}
			}
		}

		public T0 Take()
		{
			lock (this.syncroot)
			{
				if (this.count > 0)
				{
					return this.items[--this.count];
				}
			}

			// Built outside the lock, so concurrent takers on an empty pool each build their own
			// item.
			return this.CreateItem();
		}

		public lrkik<T0> Rent()
		{
			return new lrkik<T0>(this.Take(), this.Return);
		}

		public void Return(T0 material)
		{
			// OnReturn and any Destroy both run outside the lock. For example, a size 2 pool
			// already holding 2 items destroys a third returned item.
			this.OnReturn(material);

			bool toss = false;
			lock (this.syncroot)
			{
				if (this.count < this.items.Length)
				{
					this.items[this.count++] = material;
				}
				else
				{
					toss = true;
				}
			}

			if (toss)
			{
				this.Destroy(material);
			}
		}

		public bool TryTake(out T0 item)
		{
			lock (this.syncroot)
			{
				if (this.count > 0)
				{
					item = this.items[--this.count];
					return true;
				}

				item = default(T0);
				return false;
			}
		}

		public bool TryRent(out lrkik<T0> lease)
		{
			T0 t;
			bool b = this.TryTake(out t);
			lease = b ? new lrkik<T0>(t, this.Return) : null;
			return b;
		}
	}
}
#pragma warning restore 693
#pragma warning restore 1591
